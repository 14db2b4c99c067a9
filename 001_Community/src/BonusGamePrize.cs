/*
 * Prize entry with id, product name and price, as passed to OnRestart.
 */
using System.Runtime.Serialization.Json;

public class BonusGamePrize
{
    public int id;
    public string product_name;
    public double price;
}

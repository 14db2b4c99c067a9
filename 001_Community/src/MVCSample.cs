using UnityEngine;

public class MVCSample : MonoBehaviour
{
    /// <summary>
    /// 4. 모델을 여러군대에서 생성시 SetUserName와 같은 액션이 초기화 되는 문제가 발생할수 있다.
    /// </summary>
    void Awake()
    {
        // The model is set in Awake so that MVCView.Start finds it in the controller.
        MVCModel model = new MVCModel();
        MVCController.Instace.Model = model;

        // The one-second delay lets the view's Start hook the actions before they fire.
        Invoke("StartLogin", 1f);
    }

    private void StartLogin()
    {
        MVCController.Instace.SetUserName("Test");
        MVCController.Instace.SetUserMoney(123123);
    }

    void Update()
    {
    }
}

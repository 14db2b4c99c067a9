namespace SocketIOClient.Messages
{
    /// <summary>
    /// Message type whose members are exposed only through getters; apart from Endpoint and
    /// TestData, nothing shown here ever assigns the backing fields, so those getters return their
    /// defaults (null) unless set elsewhere.
    /// </summary>
    public class BlackjackIMessage: IMessage
    {
        string testData;
	    /// <summary>
	    /// Nullable because a message may carry no acknowledgement id.
	    /// </summary>
	    private int? ackId;
		/// <summary>
		/// Gets the acknowledgement id.
		/// </summary>
		/// <value>The ack identifier.</value>
        public int? AckId
        {
            get { return ackId; }
        }

        string encoded;
		/// <summary>
		/// Gets the encoded.
		/// </summary>
		/// <value>The encoded.</value>
        public string Encoded
        {
            get { return encoded; }
        }

        string endpoint;
		/// <summary>
		/// Gets or sets the endpoint.
		/// </summary>
		/// <value>The endpoint.</value>
        public string Endpoint
        {
            get { return endpoint; }
            set { endpoint = value; }
        }

        string evt;
		/// <summary>
		/// Gets the event.
		/// </summary>
		/// <value>The event.</value>
        public string Event
        {
            get { return evt; }
        }

        JsonEncodedEventMessage json;
		/// <summary>
		/// Gets the json.
		/// </summary>
		/// <value>The json.</value>
        public JsonEncodedEventMessage Json
        {
            get { return json; }
        }

		JsonEncodedEventMessage jsonEncodedMessage;
		/// <summary>
		/// Gets the json encoded message.
		/// </summary>
		/// <value>The json encoded message.</value>
		public JsonEncodedEventMessage JsonEncodedMessage
		{
			get { return jsonEncodedMessage; }
		}

        string messageText;
		/// <summary>
		/// Gets the message text.
		/// </summary>
		/// <value>The message text.</value>
        public string MessageText
        {
            get { return messageText; }
        }

        SocketIOMessageTypes messageType;
		/// <summary>
		/// Gets the type of the message.
		/// </summary>
		/// <value>The type of the message.</value>
        public SocketIOMessageTypes MessageType
        {
            get { return messageType; }
        }

        string rawMessage;
		/// <summary>
		/// Gets the raw message.
		/// </summary>
		/// <value>The raw message.</value>
        public string RawMessage
        {
            get { return rawMessage; }
        }

        /// <summary>
        /// Plain read and write property with no validation.
        /// </summary>
        public string TestData {
            get { return testData; }
            set { testData = value; }
        }
    }
}

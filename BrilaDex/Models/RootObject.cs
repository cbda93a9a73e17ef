namespace BrilaDex.Models
{
    /// <summary>
    /// A service reply that carries only a message.
    /// </summary>
    public class RootObject
    {
        public string Message { get; set; }
    }
}

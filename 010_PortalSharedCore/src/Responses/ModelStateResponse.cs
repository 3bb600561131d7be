/*
 * Carries a success flag and a message. The [JsonConstructor] lets Newtonsoft.Json fill the
 * private setters through the constructor arguments. The non-generic form fixes TKey to string and
 * offers only the two-argument constructor.
 */
namespace Portal.Shared.Core.Responses
{
    using Newtonsoft.Json;

    public class ModelStateResponse : ModelStateResponse<string>
    {
        public ModelStateResponse(bool success, string message)
            : base(success, message)
        {
        }
    }

    public class ModelStateResponse<TKey>
    {
        public bool Success { get; private set; }

        public string Message { get; private set; }

        public ModelStateResponse()
        {
        }

        [JsonConstructor]
        public ModelStateResponse(bool success, string message)
        {
            this.Success = success;
            this.Message = message;
        }
    }
}

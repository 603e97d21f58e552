/*
 * Holds the outcome of one attempt to reach a user's feed as a state plus the exception message,
 * and turns the state into a fixed sentence.
 */
namespace WebTube.BLL
{
    public class ConnectionStatus
    {
        public ConnectionState State
        {
            get; set;
        }

        /// <summary>
        /// Left null on success, because TestUserConnectivity sets it only in its catch blocks.
        /// </summary>
        public string StateExceptionMessage
        {
            get; set;
        }

        public string GetStateDescription()
        {
            string description = string.Empty;

            switch (this.State)
            {
                case ConnectionState.Successful:
                    description = "The user's video feed was reached.";
                    break;

                case ConnectionState.NoInternet:
                    description = "The video feed could not be reached. Please check your internet connection and proxy settings.";
                    break;

                case ConnectionState.InvalidUsername:
                    description = "The video feed does not know this username.";
                    break;

                // Unknown, and any state without its own case, gets this text.
                default:
                    description = "An unknown error occurred while reaching the video feed.";
                    break;
            }

            return description;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {

        public static bool StatusIsSuccess(ResponseStatus status)
        {
            // Positive status values count as success; zero and negative values don't.
            return ((int)status) > 0;
        }
    }
}

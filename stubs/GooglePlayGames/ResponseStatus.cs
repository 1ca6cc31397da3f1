// Stand-in for GooglePlayGames.BasicApi.ResponseStatus (Google Play Games plug-in).
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
    }
}

/*
 * Logs a social press for the Twitter page with the caller's Origin, then opens the URL from
 * GameConstants through Application.OpenURL. It takes nothing from the container.
 */
using UnityEngine;

public class OpenTwitterCommand : AbstractCommand
{
    public OpenTwitterCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
    }

    protected override void Execute(object[] a_data)
    {
        Origin origin = (Origin)a_data[0];
        AnalyticsHelper.Instance.LogSocialPress(origin, AnalyticsHelper.SocialType.DALMETOR_TWITTER);

        Application.OpenURL(GameConstants.URL_TWITTER_DALMETOR);
    }
}

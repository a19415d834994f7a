/*
 * Logs a press on a Facebook page with the caller's Origin and opens its URL. Unlike
 * PressedFacebookLikeBeanCommand, it prepares no social reward.
 */
using UnityEngine;

public class PressedFacebookLikeDalmeTorCommand : AbstractCommand
{
    public PressedFacebookLikeDalmeTorCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
    }

    protected override void Execute(object[] a_data)
    {
        Origin origin = (Origin)a_data[0];
        AnalyticsHelper.Instance.LogSocialPress(origin, AnalyticsHelper.SocialType.DALMETOR_FACEBOOK);

        Application.OpenURL(GameConstants.URL_FB_DALMETOR);
    }
}

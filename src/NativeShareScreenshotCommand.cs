/*
 * Shares a screenshot through NativeShareScreenShot when its message arrives. The message data is
 * not read.
 */
using UnityEngine;

public class NativeShareScreenshotCommand : AbstractCommand 
{
    private NativeShareScreenShot m_nativeShareScreenShot;

    public NativeShareScreenshotCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        // Reads the inherited m_dependancyContainer, which is available because the base
        // constructor runs first.
        m_nativeShareScreenShot = m_dependancyContainer.Get<NativeShareScreenShot>();
    }

    protected override void Execute(object[] a_data)
    {
        m_nativeShareScreenShot.ShareScreenshot();
    }
}

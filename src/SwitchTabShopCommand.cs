
/// <summary>
/// Switches the shop's tab by assigning the first message argument, which must unbox to ShopState,
/// to ShopManager.ShopState.
/// </summary>
public class SwitchTabShopCommand : AbstractCommand
{
    private ShopManager m_shopManager;

    public SwitchTabShopCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_shopManager = a_dependancyContainer.Get<ShopManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_shopManager.ShopState = (ShopState)a_data[0];
    }
}

/*
 * Rebuilds the upgrade item list for the delivery success panel. The first argument says whether
 * to stay on the run complete screen, and the second whether this is the tutorial. When staying,
 * open menu panels are hidden first; then the items are built from the upgrade manager and sent
 * with the tutorial flag.
 */
using AssetBundleManagement;

public class UpdateUpgradeItemsForDeliverySuccessCommand : AbstractCommand
{
	private UpgradeManager m_upgradeManager;
	private LocalisationData m_localisationData;
    private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
    private AssetVendor m_assetVendor;
    private SpriteRepositoryController m_spriteRepositoryController;

    public UpdateUpgradeItemsForDeliverySuccessCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_upgradeUIItemBuilder = m_dependancyContainer.Get<UpgradeUIItemBuilder>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_upgradeManager = m_dependancyContainer.Get<UpgradeManager>();
        m_assetVendor = m_dependancyContainer.Get<AssetVendor>();
        m_spriteRepositoryController = m_dependancyContainer.Get<SpriteRepositoryController>();
    }

    protected override void Execute(object[] a_data)
    {
		var l_stayOnRunCompleteScreen = (bool)a_data[0];
		var l_isTutorial = (bool)a_data[1];

		// prevents upgrade buttons from being displayed when vehicle is driving away
		if (l_stayOnRunCompleteScreen == true)
		{
			m_messageService.Send( "HIDE_OPEN_MENU_PANELS" );
		}

		// The items are built on every call, whichever way the first flag is set.
		var l_item = m_upgradeManager.GetUpgradeItems(m_upgradeUIItemBuilder, m_localisationData, m_assetVendor, m_spriteRepositoryController);
		m_messageService.Send("SET_DELIVERY_SUCCESS_UPGRADES_PANEL", l_item, l_isTutorial);
	}
}


/// <summary>
/// Builds the VIP reward UI data container from the VIP reward item builder, passing it the sprite
/// repository, and sends it to the panel in SET_VIP_REWARD_PANEL_DATA. The message arguments are
/// not read.
/// </summary>
public class UpdateVipRewardDataCommand : AbstractCommand
{
	private VipRewardUIItemBuilder m_vipRewardUIItemBuilder;
    private SpriteRepositoryController m_spriteRepositoryController;

    public UpdateVipRewardDataCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_vipRewardUIItemBuilder = m_dependancyContainer.Get<VipRewardUIItemBuilder>();
        m_spriteRepositoryController = m_dependancyContainer.Get<SpriteRepositoryController>();
    }

    protected override void Execute(object[] a_data)
    {
        VipRewardUIDataContainer l_vipRewardUIDataContainer = m_vipRewardUIItemBuilder.GetVipRewardUIDataContainer(m_spriteRepositoryController);
        m_messageService.Send("SET_VIP_REWARD_PANEL_DATA", l_vipRewardUIDataContainer);
    }
}

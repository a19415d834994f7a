/// <summary>
/// Commands that bind themselves to a message. The constructor fetches MessageService from the
/// given container and subscribes the derived class's Execute to a_targetMessage, with message data
/// arriving as params.
/// </summary>
public abstract class AbstractCommand
{
    protected DependencyContainer m_dependancyContainer { get; set; }
    protected MessageService m_messageService { get; set; }

    public AbstractCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
    {
        m_dependancyContainer = a_dependancyContainer;
        m_messageService      = a_dependancyContainer.Get<MessageService>();
        m_messageService.Subscribe(a_targetMessage, Execute);
    }

    protected abstract void Execute(params object[] a_data);
}

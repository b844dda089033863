namespace ManagedInterfaces
{
	public interface ITabIconStates
	{
		ELedState LedState { get; set; }
	}
}

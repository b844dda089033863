/*
 * Lets a tab read and set the state of its LED indicator.
 */
namespace ManagedInterfaces
{
	public enum ELedState
	{
	}

	public interface ITabIconStates
	{
		ELedState LedState { get; set; }
	}
}

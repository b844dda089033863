namespace ManagedInterfaces
{
  public enum EMfcOptionsPages
  {
  }

  public interface IOptionsPage : IUnmanagedDialogWrapper
  {
    EMfcOptionsPages getType();
    void setActive(bool value);  // page structure is created once when dialog is created, so first page is set active
    bool pageCannotBeClosed(out string message);

    void refreshPage();
  };
}

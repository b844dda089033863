namespace ManagedInterfaces
{
  //LoginError values are used for selecting the message in WPF::UserLoginMessageArea
  //by converter WPF::StringsToVisibilityConverter
  public enum LoginErrorMessageType
  {
    None,
    InvalidPassword,
    WrongUserOrPassword,
    SessionCreationError,
  }
}

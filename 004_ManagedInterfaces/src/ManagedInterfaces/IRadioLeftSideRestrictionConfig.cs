/*
 * Gets and sets the left-side restriction type as a string and the column count for the view.
 */
namespace ManagedInterfaces
{
  public interface IRadioLeftSideRestrictionConfig
  {
    string getRestrictionType();
    void setRestrictionType(string restrictionType);

    int getColumnView();
    void setColumnView(int colCnt);
  }
}

/*
 * Data context for the post-processing queue view: observable items, a failed-items flag, and a
 * download limit with its selectable values.
 */
namespace PostProcessing
{
  using System.Collections;
  using System.Collections.ObjectModel;

  // data context
  public interface IPPQDataModel
  {
    ObservableCollection<IPPQItem> ProcessingItems { get; }
    bool HasFailedItems { get; }
    IEnumerable DownloadLimitValues { get; }
    int DownloadLimit { get; set; }
  }
}

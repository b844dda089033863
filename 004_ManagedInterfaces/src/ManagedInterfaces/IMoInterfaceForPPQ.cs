namespace ManagedInterfaces
{
  using System.Collections.Generic;
  using PostProcessing;
  using SolneTor;

  public interface IMoInterfaceForPPQ
  {
    PPQJob addTormeraFileToMO(TormeraItemData itemData, List<MoFileInfo> duplicateFilesList);
    void deleteTormeraFiles(List<MoFileInfo> duplicateFilesList); // called from PPQ resolve conflicts for KEEP_NEW/OLD files
  }
}

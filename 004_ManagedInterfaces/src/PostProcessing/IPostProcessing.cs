namespace PostProcessing
{
  using SolneTor;
  
  public interface IPostProcessing
  {
    void AddTormeraItem(TormeraItemData itemData, PPQJob job, ManagedSolneTorState itemState);
    void AddRippedFile(TormeraItemData itemData, System.IntPtr fileData); // here we use a structure (file name + file position) to be added as MO file (mass ripping)
    void AddPodcastItem(ManagedSolneTorState itemState, IPodcastItem4PPQ podcastItem); // podcasts
    void AddTrackCutRealignament_Event(); // called from capture - handles track cut (Advanced Settings -> Browsing Recordability)

    int getRunningItemsCount();   // includes also cutting and resaving
    // number of cutting and/or resaving jobs is delivered by capture InterfacesProvided::getNumberOfPostProcessingItems();
  }
}

namespace ManagedInterfaces
{
  public interface IPodcastConfig
  {
    string PodcastFolder { get; }    //path here: Mixed Folders/Podcasts
    string PrimaryLanguage { get; set; }  //from ISO 639-1, is supposed to remain unmodified by any reason
    // any modifications will be done in a separate copy

    bool IsSecondaryLanguageActive { get; set; }  // persistent
    string SecondaryLanguage { get; set; }      // persistent
  }
}

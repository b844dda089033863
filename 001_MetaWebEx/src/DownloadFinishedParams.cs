namespace MetaWebEx
{
    public class DownloadFinishedParams
    {
        public string MimeContentSubtype { get; set; }
        public OperationResult Result { get; set; }

        //gets the file path the download is available within (is empty in case of an error)
        //if a redirect happened, the new filepath is returned here.
        //not all hookdlmgr subclasses are supporting this attribute yet.
        public string FilePath { get; set; }
    }
}

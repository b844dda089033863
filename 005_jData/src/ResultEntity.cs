/*
 * Wraps a response as an untyped data object with resource and revision strings. Resource and
 * revision are public fields, not properties, unlike data.
 */
namespace jData
{
    /// <summary>
    /// Wraps the response carried out by a Webview.
    /// </summary>
    public class ResultEntity
    {
        #region Variables
        public object data { get; set; }
        public string resource;
        public string revision;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ResultEntity()
        {
        }
    }
}

/*
 * A settable pair of a label and a numerical flag for metadata.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    public class MetaDataInfo
    {
        public string LabelP { get; set; }
        public bool Numerical { get; set; }
    }
}

/*
 * Holds the image bytes of a prediction in a MemoryStream.
 */
using System.IO;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    public interface IToolboxPredictionImage
    {
        MemoryStream ImageContent { get; }
    }
}

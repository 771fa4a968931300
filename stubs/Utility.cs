// Stand-in for the host library Utility: the feature description, the user's privileges, a byte
// conversion and the host's cancellation token.
namespace Utility
{
    public interface IFeatures
    {
        string FeatureId { get; }
    }

    public class PrivilegesData
    {
    }

    public static class Conversion
    {
        public static byte ToByte(bool value)
        {
            return value ? (byte)1 : (byte)0;
        }
    }
}

namespace Utility.Types
{
    public class CancellationToken
    {
    }
}

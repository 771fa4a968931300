// Stand-in for the host library Utility: the feature description, the user's privileges and the
// host's cancellation token.
namespace Utility
{
    public interface IFeatures
    {
        string FeatureId { get; }
    }

    public class PrivilegesData
    {
    }
}

namespace Utility.Types
{
    public class CancellationToken
    {
    }
}

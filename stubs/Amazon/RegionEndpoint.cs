// Stand-in for the AWS SDK's Amazon.RegionEndpoint: an AWS region by its system name (e.g.
// "eu-west-1").
namespace Amazon
{
    public class RegionEndpoint
    {
        public string SystemName { get; private set; }

        public static RegionEndpoint GetBySystemName(string a_systemName)
        {
            return new RegionEndpoint { SystemName = a_systemName };
        }
    }
}

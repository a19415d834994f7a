// Stand-in for the AWS SDK's Amazon.RegionEndpoint: an AWS region by its system name (e.g.
// "eu-west-1").
using System.Collections.Generic;

namespace Amazon
{
    public class RegionEndpoint
    {
        private static readonly Dictionary<string, RegionEndpoint> s_regions = new Dictionary<string, RegionEndpoint>();

        public string SystemName { get; private set; }

        private RegionEndpoint(string a_systemName)
        {
            SystemName = a_systemName;
        }

        public static RegionEndpoint GetBySystemName(string a_systemName)
        {
            RegionEndpoint temp_region;
            if (!s_regions.TryGetValue(a_systemName, out temp_region))
            {
                temp_region = new RegionEndpoint(a_systemName);
                s_regions[a_systemName] = temp_region;
            }
            return temp_region;
        }
    }
}

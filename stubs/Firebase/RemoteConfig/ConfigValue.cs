// Stand-in for the Firebase Unity SDK's Firebase.RemoteConfig.ConfigValue: a config value's text,
// read as the type asked for (a text that does not parse throws FormatException).
using System.Globalization;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        public ConfigValue(string a_value)
        {
            StringValue = a_value;
        }

        public string StringValue { get; private set; }

        public bool BooleanValue
        {
            get { return bool.Parse(StringValue); }
        }

        public long LongValue
        {
            get { return long.Parse(StringValue, CultureInfo.InvariantCulture); }
        }

        public double DoubleValue
        {
            get { return double.Parse(StringValue, CultureInfo.InvariantCulture); }
        }
    }
}

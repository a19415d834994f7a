// Stand-in for the Fyber SDK's FyberPlugin.Location: the user's position given for targeting.
namespace FyberPlugin
{
    public class Location
    {
        public double Lat { get; set; }
        public double Long { get; set; }
    }
}

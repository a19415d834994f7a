// Stand-in for the Firebase Unity SDK's Firebase.Analytics.Parameter: one named event value.
namespace Firebase.Analytics
{
    public class Parameter
    {
        public Parameter(string a_name, string a_value)
        {
            Name = a_name;
            Value = a_value;
        }

        public Parameter(string a_name, long a_value)
        {
            Name = a_name;
            Value = a_value;
        }

        public Parameter(string a_name, double a_value)
        {
            Name = a_name;
            Value = a_value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }
}

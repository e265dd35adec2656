/*
 * Stand-in for Firebase Analytics (Firebase.Analytics.Parameter): one named value of an event,
 * text or number.
 */
using System.Globalization;

namespace Firebase.Analytics
{
    /// <summary>
    /// Keeps a parameter's name and its value as text, with numbers written in invariant culture,
    /// for the line that LogEvent logs.
    /// </summary>
    public class Parameter
    {
        internal readonly string name;
        internal readonly string value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue.ToString(CultureInfo.InvariantCulture);
        }

        public Parameter(string parameterName, double parameterValue)
        {
            name = parameterName;
            value = parameterValue.ToString(CultureInfo.InvariantCulture);
        }
    }
}

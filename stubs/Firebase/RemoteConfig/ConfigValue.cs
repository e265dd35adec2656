/*
 * Stand-in for Firebase Remote Config (Firebase.RemoteConfig.ConfigValue): one value, kept as text
 * and read as text or number (a text that is no number reads 0).
 */
using System.Globalization;

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        private readonly string _text;

        internal ConfigValue(string text)
        {
            _text = text;
        }

        public string StringValue
        {
            get { return _text; }
        }

        public double DoubleValue
        {
            get
            {
                double value;
                return double.TryParse(_text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0d;
            }
        }

        public long LongValue
        {
            get
            {
                long value;
                return long.TryParse(_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0L;
            }
        }
    }
}

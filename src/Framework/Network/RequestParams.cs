using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace Framework.Network
{
    /// <summary>
    /// The base of the requests sent to the game's web service.
    /// </summary>
    public class RequestParams
    {
        /// <summary>
        /// A JSON object of the request's public fields: text, numbers and lists of numbers.
        /// </summary>
        public JSONObject ConvertToJSON()
        {
            JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(this);
                if (value is string)
                {
                    json.AddField(field.Name, (string)value);
                }
                else if (value is IList)
                {
                    JSONObject list = new JSONObject(JSONObject.Type.ARRAY);
                    foreach (object item in (IList)value)
                    {
                        list.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
                    }
                    json.AddField(field.Name, list);
                }
                else if (value is float || value is double)
                {
                    json.AddField(field.Name, Convert.ToDouble(value));
                }
                else if (value != null)
                {
                    json.AddField(field.Name, Convert.ToInt64(value));
                }
            }
            return json;
        }
    }
}

/*
 * Json.NET converter that reads a DateRange from an object with First and Last members, each
 * holding Year, Month and Day numbers, and builds the two Date values from them. Writing is turned
 * off through CanWrite, so the serializer writes DateRange values by its default rules.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Obretec.Synchro.Model
{
    public class JsonConvertDateRange : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(DateRange));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
           JObject jObject = JObject.Load(reader);
           JToken firstToken = jObject["First"];
           int year1 = (int) firstToken["Year"];
           int month1 = (int) firstToken["Month"];
           int day1 = (int) firstToken["Day"];

           JToken secondToken = jObject["Last"];
           int year2 = (int)secondToken["Year"];
           int month2 = (int)secondToken["Month"];
           int day2 = (int)secondToken["Day"];

           Date date1 = new Date(year1, month1, day1);
           Date date2 = new Date(year2, month2, day2);

           return new DateRange(date1,date2);

        }

        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Not reached while CanWrite returns false.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}

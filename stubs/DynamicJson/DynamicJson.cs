// Stand-in for the Codeplex.Data.DynamicJson library, which no package registry here serves.
// It holds only what BingDictApi and BaiduTranslator use, and hands the parsing to Newtonsoft.Json.
using System.Dynamic;
using Newtonsoft.Json.Linq;

namespace Codeplex.Data
{
    public class DynamicJson : DynamicObject
    {
        readonly JToken token;

        DynamicJson(JToken token)
        {
            this.token = token;
        }

        public static dynamic Parse(string json)
        {
            return new DynamicJson(JToken.Parse(json));
        }

        /// <summary>
        /// A JSON string or number gives its value, null gives null, an object or an array gives
        /// another DynamicJson. A key that the object lacks can't be read.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            JToken member = (token as JObject)?[binder.Name];
            result = member is JValue value ? value.Value : member == null ? null : new DynamicJson(member);
            return member != null;
        }

        /// <summary>
        /// obj.key() is true when the JSON object has that key.
        /// </summary>
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            result = token is JObject obj && obj.ContainsKey(binder.Name);
            return true;
        }

        /// <summary>
        /// Converts to a typed array or class, matching JSON names to property names.
        /// </summary>
        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = token.ToObject(binder.Type);
            return true;
        }
    }
}

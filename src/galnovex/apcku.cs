/*
 * Carries named values between an owning bhbak and .NET serialization. When serializing, it passes
 * itself to the owner's tczjb and then copies into SerializationInfo the values present after that
 * call. When deserializing, it loads every entry into an ordinal dictionary that ifhjl and sirzk
 * read from. Encodings are stored as web names and turned back into Encoding objects on read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security;
using Rebex;

namespace galnovex {
    [Serializable]
    internal class apcku : ISerializable {

        [NonSerialized] private Dictionary<string, object> values;
        [NonSerialized] private bhbak owner;


        public apcku(bhbak obj) {
            if (obj == null) {
                throw new ArgumentNullException("obj");
            }
            owner = obj;
        }
        protected apcku(SerializationInfo info, StreamingContext context) {
            ReadValues(info);
        }

        [SecurityCritical]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            // Cleared first so that only values added during tczjb are written; WriteValues then
            // empties the dictionary.
            values = null;
            owner.tczjb(this);
            WriteValues(info);
        }
        private void WriteValues(SerializationInfo info) {
            if (values != null) {
                foreach (KeyValuePair<string, object> kvp in values) {
                    info.AddValue(kvp.Key, kvp.Value);
                }
                values.Clear();
                values = null;
            }
        }
        private void ReadValues(SerializationInfo info) {
            values = new Dictionary<string, object>(StringComparer.Ordinal);

            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext()) {
                values.Add(enumerator.Name, enumerator.Value);
            }
        }

        public T sirzk<T>(string key) {
            return (T)ifhjl(key, typeof(T));
        }
        public object ifhjl(string key, Type type) {
            if (key == null) {
                throw new ArgumentNullException("key");
            }
            // A missing key yields null, and for a non-nullable value type T the cast in sirzk
            // then throws NullReferenceException.
            if (!values.TryGetValue(key, out var value)) {
                return null;
            }
            if ((value is bhbak bhbak)) {
                bhbak.nhasm.eceae(bhbak);
            }
            // Reverses lfnhx: a stored web name such as "utf-8" becomes an Encoding again, but
            // only when the caller asks for an Encoding type.
            if (value is string && typeof(System.Text.Encoding).IsAssignableFrom(type)) {
                value = EncodingTools.GetEncoding((string)value);
            }
            return value;
        }
        public void lfnhx(string key, object value) {
            if (key == null) {
                throw new ArgumentNullException("key");
            }
            if (value is System.Text.Encoding) value = ((System.Text.Encoding)value).WebName;
            var d = values;
            if (d == null) {
                values = d = new Dictionary<string, object>(StringComparer.Ordinal);
            }
            // Add throws ArgumentException if the key was already set.
            d.Add(key, value);
        }

        public apcku eceae(bhbak obj) {
            if (obj == null) {
                throw new ArgumentNullException("obj");
            }
            // With nothing loaded there is nothing to hand over, so this instance is returned
            // unchanged.
            if (values == null) {
                return this;
            }
            // Otherwise the loaded values go to obj.hvotk, this instance is rebound to obj and
            // emptied, and a fresh empty holder for obj is returned.
            obj.hvotk(this);
            this.owner = obj;
            values = null;
            return new apcku(obj);
        }
    }
}

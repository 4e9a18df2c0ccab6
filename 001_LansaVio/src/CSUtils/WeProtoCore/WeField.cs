/*
 * Binds a field descriptor to the object that owns the field. Reading or writing value goes
 * through the owner's integer indexer with aField.index, so type conversion and error handling
 * belong to the owner. EIndex names a set of field indexes, each equal to its number.
 */
namespace CSUtils.WeProtoCore
{
    /// <summary>
    /// 某个对象上的一个字段：描述(AField) + 所属对象，value 经对象的索引器读写
    /// </summary>
    public class WeField
    {
        /// <summary>
        /// 字段索引：eIndexN = N
        /// </summary>
        public enum EIndex
        {
            eIndex20 = 20, eIndex22 = 22, eIndex25 = 25, eIndex26 = 26, eIndex28 = 28,
            eIndex52 = 52, eIndex54 = 54, eIndex55 = 55, eIndex56 = 56, eIndex58 = 58, eIndex60 = 60,
        }

        public WeProto owner;
        public AField aField;

        public WeField(WeProto owner, AField aField)
        {
            this.owner = owner;
            this.aField = aField;
        }

        public int index
        {
            get { return aField.index; }
        }

        public object value
        {
            get { return owner[aField.index]; }
            set { owner[aField.index] = value; }
        }

        public override string ToString()
        {
            return aField.ToString();
        }
    }
}

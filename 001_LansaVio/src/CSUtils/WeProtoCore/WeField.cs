namespace CSUtils.WeProtoCore
{
    /// <summary>
    /// 某个对象上的一个字段：描述(AField) + 所属对象，value 经对象的索引器读写
    /// </summary>
    public class WeField
    {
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

/*
 * Attributes and runtime descriptors that describe serializable record types and their fields.
 * AField marks a field with its index, display name and flag bits. Built with the long
 * constructor, the same class serves as a runtime field entry holding the declared type, the
 * element types and the recorded default value; WeField pairs such an entry with an owning object.
 * ATitle4 carries a type's four-part id and titles, AWeProto marks record classes, and ATableShow
 * holds how a field is shown in a table.
 */
using System;

namespace CSUtils
{
    /// <summary>
    /// 字段描述：[AField(...)] 标在字段上；new AField(...) 是运行时的字段表项（类型、默认值、表格显示）
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class AField : Attribute
    {
        /// <summary>
        /// flags 的位：可读、可写、要保存，如 AField.R+AField.W+AField.S
        /// </summary>
        public const int R = 1;
        public const int W = 2;
        public const int S = 4;

        /// <summary>
        /// index is the field's key in the owner's indexer and in the binary data, so it must be
        /// unique within one type and must not change once data has been saved.
        /// </summary>
        public int index;
        public string fieldName;
        public string chineseName;
        public string explain;
        public int flags;
        public EFieldMlType mlType;

        public Type fieldType;
        public EBaseType efieldType;
        public Type fieldSubType;
        public EBaseType efieldSubType;
        public Type fieldSubSubType;
        public EBaseType efieldSubSubType;
        public EFieldWeType eFieldWeType;
        public EMatType eMatType;

        /// <summary>
        /// InitData 记录的默认值，序列化时等于默认值的字段不写
        /// </summary>
        public object __defaultValue;
        public ATableShow tableShow;

        /// <summary>
        /// Attribute form: no type data is filled in, so fieldType and the element types stay null
        /// and the enums keep their defaults.
        /// </summary>
        public AField(int index, string chineseName, string explain = "", int flags = 0)
        {
            this.index = index;
            this.chineseName = chineseName;
            this.explain = explain;
            this.flags = flags;
        }

        /// <summary>
        /// Attribute form that sets mlType instead of flags, which stay 0.
        /// </summary>
        public AField(int index, string chineseName, string explain, EFieldMlType mlType)
        {
            this.index = index;
            this.chineseName = chineseName;
            this.explain = explain;
            this.mlType = mlType;
        }

        /// <summary>
        /// Runtime form used by generated types such as CWeArr. It carries the field name and the
        /// declared, element and nested element types that deserialization converts values to.
        /// </summary>
        public AField(int index, string fieldName, string chineseName, string explain,
            Type fieldType, EBaseType efieldType,
            Type fieldSubType = null, EBaseType efieldSubType = default,
            Type fieldSubSubType = null, EBaseType efieldSubSubType = default,
            EFieldWeType eFieldWeType = default, EMatType eMatType = default)
        {
            this.index = index;
            this.fieldName = fieldName;
            this.chineseName = chineseName;
            this.explain = explain;
            this.fieldType = fieldType;
            this.efieldType = efieldType;
            this.fieldSubType = fieldSubType;
            this.efieldSubType = efieldSubType;
            this.fieldSubSubType = fieldSubSubType;
            this.efieldSubSubType = efieldSubSubType;
            this.eFieldWeType = eFieldWeType;
            this.eMatType = eMatType;
        }

        /// <summary>
        /// 元素类型是简单值(数、布尔、字符串、枚举、CInt4)，不是记录
        /// </summary>
        public bool fieldSubTypeIsSimpleType
        {
            get
            {
                // For CWeArr, the onlyPath entry has element type CInt4 and gives true, while the
                // weProtoArr entry has WeProto and gives false; with no element type the result is
                // false.
                return fieldSubType != null && (fieldSubType.IsPrimitive || fieldSubType.IsEnum || fieldSubType == typeof(string) || fieldSubType == typeof(CInt4));
            }
        }

        public override string ToString()
        {
            return fieldName + "(" + index + ")";
        }
    }

    /// <summary>
    /// 标在记录类上：[AWeProto] 或 [AWeProto(类型编号)]，编号同 m__typeId 的第三段
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AWeProto : Attribute
    {
        public int id;

        public AWeProto()
        {
        }

        public AWeProto(int id)
        {
            this.id = id;
        }
    }

    /// <summary>
    /// 类型标题：[ATitle4(a,b,c,d,"标题")] 标在类上；new ATitle4(this,...) 是运行时对象
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ATitle4 : Attribute
    {
        public WeProtoCore.WeProto owner;
        public CInt4 typeId;
        public string title;
        public string title2;
        public string title3;
        public string monoText;
        public int version;
        public EFileType fileType;

        /// <summary>
        /// Attribute constructor: delegates with owner null, since an attribute has no instance.
        /// </summary>
        public ATitle4(int a, int b, int c, int d, string title, string title2 = null, string title3 = null,
            string monoText = null, int version = 1, EFileType fileType = default)
            : this(null, a, b, c, d, title, title2, title3, monoText, version, fileType)
        {
        }

        /// <summary>
        /// Runtime constructor: the four numbers become typeId through CInt4.Get, so 10,0,0,1 gives
        /// 10_0_0_1 as in CWeArr.
        /// </summary>
        public ATitle4(WeProtoCore.WeProto owner, int a, int b, int c, int d, string title, string title2 = null,
            string title3 = null, string monoText = null, int version = 1, EFileType fileType = default)
        {
            this.owner = owner;
            this.typeId = CInt4.Get(a, b, c, d);
            this.title = title;
            this.title2 = title2;
            this.title3 = title3;
            this.monoText = monoText;
            this.version = version;
            this.fileType = fileType;
        }
    }

    /// <summary>
    /// 字段在表格里的显示方式
    /// </summary>
    public class ATableShow
    {
        public AField aField;
        public EFieldShowType showType;
        public string min;
        public string max;
        public object linkObj;
        public EFileCopyType copyType;
        public string format;

        public ATableShow(AField aField, EFieldShowType showType = default, string min = "0", string max = "100",
            object linkObj = null, EFileCopyType copyType = default, string format = "")
        {
            this.aField = aField;
            this.showType = showType;
            this.min = min;
            this.max = max;
            this.linkObj = linkObj;
            this.copyType = copyType;
            this.format = format;
        }
    }
}

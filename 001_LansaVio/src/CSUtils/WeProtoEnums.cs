/*
 * Enumerations that describe fields: base data type, storage mode, material type, file type,
 * display mode and access flag, plus one copy type. Most members are aliases: many names share one
 * numeric value, so code that spells a type in different ways maps to the same value. Only the
 * value carries meaning, so comparisons should use values, not names. A member without an explicit
 * value takes the previous member's value plus one.
 */
namespace CSUtils
{
    /// <summary>
    /// 字段的基础类型。生成代码写法各异，同一类型的写法取同一个值（以旁边的 typeof 为准）
    /// 编号：0空 1bool 2sbyte 3byte 4short 5ushort 6int 7uint 8float 9long 10ulong 11double 12string
    /// 17枚举 18数组 19数组的数组 20对象/子记录 22CInt4 30byte[]
    /// </summary>
    public enum EBaseType
    {
        //未知/空
        TypeNull = 0, Unknow = 0,
        //bool
        Boolean = 1, Bool = 1, BOOL = 1, BOOLEAN = 1, BTBoolean = 1, _1_Bool = 1, e1_Bool = 1, e1_bool = 1,
        /// <summary>
        /// Enum.Parse and Enum.TryParse accept any of these names. ToString or Enum.GetName on a
        /// shared value returns just one of its names, and which one is not guaranteed, so code
        /// should not depend on the name it gets back.
        /// </summary>
        e01_bool = 1, 类型bool = 1,
        //sbyte
        SByte = 2,
        //byte
        Byte = 3, BYTE = 3, UByte = 3, UInt8 = 3, U1 = 3, U8 = 3, V2 = 3, EByte = 3, eByte = 3, _3 = 3, _byte = 3,
        /// <summary>
        /// A switch on EBaseType cannot have case labels for two aliases of the same value, because
        /// the compiler rejects them as duplicate cases.
        /// </summary>
        Ty03 = 3, EType_UInt8 = 3, sys_Byte = 3, t_byte = 3,
        //short
        Int16 = 4, Short = 4, SHORT = 4, I2 = 4, _4 = 4, _short = 4, Ty04 = 4, t_short = 4,
        //ushort
        UInt16 = 5, Ty05 = 5, eUInt16 = 5, t_ushort = 5,
        //int
        Int32 = 6, Int = 6, INT = 6, INT32 = 6, BTInt32 = 6, I4 = 6, I32 = 6, _6 = 6, _6_Int32 = 6, _int = 6, Ty06 = 6,
        EType_Int32 = 6, sys_Int32 = 6, e6_Int = 6, e6_int = 6, e06_int = 6, 类型Int = 6,
        //uint
        UInt = 7, UInt32 = 7, U4 = 7, eUInt32 = 7,
        //float
        Float = 8, FLOAT = 8, F32 = 8, Single = 8, R4 = 8, e8_Float = 8, e8_float = 8, e08_float = 8, 类型Float = 8,
        //long
        Int64 = 9, I8 = 9,
        //ulong
        UInt64 = 10,
        //double
        Double = 11, R8 = 11,
        //string
        String = 12, STRING = 12, STR = 12, str = 12, BTString = 12, Str推荐ASCII = 12, _string = 12, _UTF8Str = 12,
        Ty12 = 12, eString = 12, EType_String = 12, sys_String = 12, t_string = 12, e12_String = 12, e12_string = 12,
        类型String = 12,
        //enum
        Enum = 17, ENUM = 17, EnumInt32 = 17, INT32_ENUM = 17, e17_ByteEnum = 17, e17_Enum = 17, e17_enum = 17,
        /// <summary>
        /// Enum2 after this line is 16, lower than Enum's 17, so declaration order here is not
        /// numeric order.
        /// </summary>
        e17_polEm = 17, 类型EnumNum = 17,
        //枚举(编辑器里不生成控件的那种)
        Enum2 = 16,
        //数组
        Array = 18, ARRAY = 18, Arr = 18, Arr1 = 18, ArrList = 18, List = 18, ArrayLong1 = 18, INT32_ARR = 18,
        Int32Array = 18, STRARR = 18, StringArray = 18, reapteString = 18, _long_array = 18, e18_Arr = 18,
        e18_Array = 18, e18_StringArr1 = 18, e18_arr = 18, e18_arr1base = 18, e18_array = 18, 类型TListNum = 18,
        //数组的数组
        ArrArr = 19, ArrayArray = 19, Arr2 = 19, VL = 19, e19_StringArr2 = 19, e19_arrayarray = 19,
        //对象/引用/子记录
        Object = 20, Obj = 20, O = 20, OBJ = 20, Ref = 20, Class = 20, _class = 20, eClass = 20, Ty20 = 20, Type = 20,
        EType_Object = 20, EProto = 20, I_Protocol = 20, IInt4 = 20, model_Proto = 20, protoObj = 20, _PChar = 20,
        /// <summary>
        /// ByteArray (30) is a separate value from Array (18), so byte[] fields can be told apart
        /// from other arrays.
        /// </summary>
        WeProto = 20, WeProtoObj = 20, e21_procotproTag = 20, 类型WeProto = 20, t_other = 20,
        //泛型的子记录(List<记录> 等)
        WeProtoObj_Generic = 21,
        //CInt4
        CInt4 = 22, cint4 = 22,
        //表格对象
        TypeObj = 23,
        //字典
        Dictionary = 24,
        //委托 Action<bool, T>
        ActionBool2 = 25,
        //byte[]
        ByteArray = 30, BytesAsArray = 30, repeatByte = 30, sys_Byte_Array = 30,
    }

    /// <summary>
    /// 字段的存取方式：1=必须 2=普通/可选(Field) 10=本地/不存(Interface)，其余各是一种
    /// </summary>
    public enum EFieldWeType
    {
        none = 0, Default = 0, DEFAULT = 0,
        /// <summary>
        /// Only the values 0, 1, 2 and 10 are shared by several names; each line lists spellings of
        /// one value.
        /// </summary>
        Normal = 1, e1_Normal = 1, e1_base = 1, e1_必须 = 1, f1_Basis = 1, en_1 = 1, Requisite = 1,
        Field = 2, F2 = 2, e2_AaJava = 2, e2_Bin = 2, e2_normal = 2, e2_可选 = 2, en_2 = 2, f2_Normal = 2, V_2 = 2,
        eOptional = 2, opt = 2,
        Interface = 10, F10 = 10, _10 = 10, e10_Ext = 10, e10_Local = 10, e10_normalNoWork = 10, en_10 = 10,
        f10 = 10, V_10 = 10, local = 10,
        /// <summary>
        /// From Normal_Base = 20 each following name takes the next integer: Base 21, BASE 22,
        /// basic 23, and so on to 文本key. These values do not collide with 0, 1, 2 or 10.
        /// </summary>
        Normal_Base = 20, Base, BASE, basic, basicDefine, baseField, Binary, Cc, Child, EBytes, ESingle,
        EasySerialize, ExternImp, NotNull, Nothing, Object, OneParam, Onlysave, Protocol_Ref, SendNotSet,
        Socket对象, System, UseSocektServerPool, WE_TYPE, WZ_AInt06, WeEx_385, WeProtoList, WeRef, _noEnum,
        in_wayconn, other, repeateObj, s_ClientToS, s_Other, weProto, 单个, 定长, 服务端本地变量, 非repeated成员,
        Alias, Back, BackOnLoad, BitField, Client, Cmp, Config, FirstCls_共享, GETS, Key, NOT_SAVE_READ,
        NotDataField, P, R, RW, ReWrite, Save, String, Write_Read, arr, eVariable, except, l2, weInt, weMString,
        忽略文本, 文本key,
    }

    /// <summary>
    /// 字段素材类型：0=无 1=url 2=视频url 4=颜色，其余各是一种
    /// </summary>
    public enum EMatType
    {
        None = 0, none = 0, Null = 0, NUL = 0, No = 0, _0 = 0, eNull = 0, e0_null = 0, e0_Unknown = 0,
        e0_无ValueObj = 0, mat0 = 0, 无默认 = 0, Normal = 0, NORMAL = 0, Base = 0, Default = 0,
        URL = 1, e1_Url = 1, e1_url = 1, e1_ot_ToMp3Url = 1, e1_parseSkip = 1, e1_自身_string = 1, en_1 = 1, mat1 = 1,
        Video = 2, e2_URL = 2, e2_Url_Video = 2,
        Color = 4, 颜色 = 4, 默认颜色 = 4, color_str = 4, e4_Color = 4, e4_color = 4, e4_ot_KeyStringValue = 4,
        e4_parseIgnore = 4, e4_空DefaultObj = 4, en_4 = 4, mat4 = 4,
        en_6 = 6,
        /// <summary>
        /// IIProtoMat jumps to 20, then TEMP is 21, Text 22, String 23, and so on one by one; en_6
        /// stays a lone 6.
        /// </summary>
        IIProtoMat = 20, TEMP, Text, String, 空字符, AudioClip, Audio, Mp3, url_mp3, Texture, File, File路径,
        AliasPath, Array, Color16, RGB1, Columns_2, Mat, Media, OUT1, OUT2, eTypeHttp, eTypeHttpImage,
    }

    /// <summary>
    /// 字段的文件类型
    /// </summary>
    public enum EFileType
    {
        none = 0, 无 = 0, None = 0, e0_null = 0, e0_manual = 0,
        /// <summary>
        /// Common follows e0_manual (0), so it is 1, and CS is 2. cs脚本文件 and en_cs alias CS.
        /// ConstMsg continues from en_cs as 3, then Proto 4, Req 5, TableFile 6, BinData 7, and
        /// Byte2 aliases BinData.
        /// </summary>
        Common, CS, cs脚本文件 = CS, en_cs = CS, ConstMsg, Proto, Req, TableFile, BinData, Byte2 = BinData,
    }

    /// <summary>
    /// 字段在表格里的显示方式：3=显示并可改，其余各是一种
    /// </summary>
    public enum EFieldShowType
    {
        Normal = 0, normal = 0, TNormal = 0,
        e3_Online_Lineup = 3, e3_StrInFile = 3, e3_left = 3, e3_只显示简单数据 = 3, d3_ShowChange = 3, en_3 = 3,
        /// <summary>
        /// All is 10, then Append 11, Client 12, and so on; every name from here is its own value
        /// above 3.
        /// </summary>
        All = 10, Append, Client, Col_Many_Row_One_Hide, DEFAULT_SHOW, Data, DataGridViewColumn, NamePlus,
        NumberInput, Show, show, Table_可读可写, eImage, xian, 基础整体, 数值,
        HorizonTopWrite, Input, ShowAndSetTrimData, UnVisible, show_use, 显示中文描述, 表格展示访问都可以,
    }

    /// <summary>
    /// AField 的读写标记
    /// </summary>
    public enum EFieldMlType
    {
        WO = 10,
    }

    public enum EFileCopyType
    {
        /// <summary>
        /// Null takes 0, the value a default EFileCopyType holds.
        /// </summary>
        Null,
    }
}

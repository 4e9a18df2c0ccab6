namespace CSUtils
{
    /// <summary>
    /// 字段的基础类型。生成代码写法各异，同一类型的写法取同一个值（以旁边的 typeof 为准）
    /// </summary>
    public enum EBaseType
    {
        //bool
        Boolean = 1,
        //byte
        Byte = 3, BYTE = 3, UByte = 3, UInt8 = 3, U1 = 3, U8 = 3, V2 = 3, EByte = 3, eByte = 3, _3 = 3, _byte = 3,
        Ty03 = 3, EType_UInt8 = 3, sys_Byte = 3, t_byte = 3,
        //short
        Int16 = 4, Short = 4, SHORT = 4, I2 = 4, _4 = 4, _short = 4, Ty04 = 4, t_short = 4,
        //ushort
        UInt16 = 5, Ty05 = 5, eUInt16 = 5, t_ushort = 5,
        //int
        Int32 = 6, Int = 6, INT = 6, I4 = 6, I32 = 6, _6 = 6, _int = 6, Ty06 = 6, EType_Int32 = 6, sys_Int32 = 6,
        //uint
        UInt = 7, U4 = 7, eUInt32 = 7,
        //float
        R4 = 8,
        //long
        I8 = 9,
        //double
        R8 = 11,
        //string
        String = 12, STRING = 12, STR = 12, str = 12, _string = 12, _UTF8Str = 12, Ty12 = 12, eString = 12,
        EType_String = 12, sys_String = 12, t_string = 12,
        //enum
        EnumInt32 = 17,
        //数组
        Array = 18, Arr1 = 18, STRARR = 18, StringArray = 18, reapteString = 18, _long_array = 18,
        //数组的数组
        Arr2 = 19, VL = 19,
        //对象/引用
        Object = 20, O = 20, OBJ = 20, Ref = 20, Class = 20, _class = 20, eClass = 20, Ty20 = 20, Type = 20,
        EType_Object = 20, EProto = 20, I_Protocol = 20, IInt4 = 20, model_Proto = 20, protoObj = 20, _PChar = 20,
        WeProto = 20, t_other = 20,
        //CInt4
        CInt4 = 22, cint4 = 22,
        //byte[]
        ByteArray = 30, BytesAsArray = 30, repeatByte = 30, sys_Byte_Array = 30,
    }

    /// <summary>
    /// 字段的存取方式（Field=2，Interface=10）
    /// </summary>
    public enum EFieldWeType
    {
        none, Normal, Normal_Base, Base, BASE, basic, basicDefine, baseField, Binary, Cc, Child, EBytes, ESingle,
        EasySerialize, ExternImp, NotNull, Nothing, Object, OneParam, Onlysave, Protocol_Ref, SendNotSet,
        Socket对象, System, UseSocektServerPool, WE_TYPE, WZ_AInt06, WeEx_385, WeProtoList, WeRef, _noEnum,
        in_wayconn, other, repeateObj, s_ClientToS, s_Other, weProto, 单个, 定长, 服务端本地变量, 非repeated成员,
        Field = 2, F2 = 2,
        Interface = 10, F10 = 10, _10 = 10,
    }

    public enum EMatType
    {
        None, none, Null, NUL, No, _0, Normal, NORMAL, Base, Default, IIProtoMat, TEMP, Text,
    }

    public enum EFileType
    {
        none, 无 = none, Common, CS, ConstMsg, Proto, Req, TableFile,
    }

    public enum EFieldShowType
    {
        Normal, normal, TNormal, All, Append, Client, Col_Many_Row_One_Hide, DEFAULT_SHOW, Data,
        DataGridViewColumn, NamePlus, NumberInput, Show, show, Table_可读可写, eImage, xian, 基础整体, 数值,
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
        Null,
    }
}

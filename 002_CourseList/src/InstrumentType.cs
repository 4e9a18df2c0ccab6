/// <summary>
/// 乐器类型(课程接口的 instrument_type 值)。代码里同一种乐器有几种写法，写法共用一个值
/// </summary>
public enum InstrumentType
{
    GUITAR = 0,
    UKULELE = 1,
    /// <summary>
    /// Aliases share values, so Ukulele == UKULELE, and (InstrumentType)3 equals all three electric
    /// guitar names.
    /// </summary>
    Ukulele = UKULELE,
    ukuleleSinglehordMode = 2,
    ElectricGuitar = 3,
    Electric_Guitar = ElectricGuitar,
    GUITAR_ELECTRIC = ElectricGuitar,
    Piano = 4,
    Bass_GuitarType = 5,
}

// The offline notation namespace that GRhythm1014_ScoreRhythm.cs imports with `using` but takes no type from.
namespace OfflineMusicNotation { }

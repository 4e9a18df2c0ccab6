//------------------------------------------------------------------
//-----------当前代码为自动生成.-----请勿修改-----------------------
//------------------------------------------------------------------
// In the form Editor_GenAudoRegisterGame writes: one LGameInfo.__Register line per InteractGameBase subclass of this assembly.

using System;
using CSUtils;

namespace AutoCode
{
    public class RegisterGame_CMusicInteract
    {
        /// <summary>
        /// Registers thirteen game types with LGameInfo, each paired with a delegate that builds a
        /// new instance every time it is called.
        /// </summary>
        public static void RegisterUIType()
        {
            // Entries are sorted alphabetically by type name, not by the number in the name.
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GAnswer1020_ChoiceGame), delegate { return new U3dHotfix.IGames.GAnswer1020_ChoiceGame(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GRhythm1013_StudyChord), delegate { return new U3dHotfix.IGames.GRhythm1013_StudyChord(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GRhythm1014_ScoreRhythm), delegate { return new U3dHotfix.IGames.GRhythm1014_ScoreRhythm(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GRhythm1200_StudyChordWithVideo), delegate { return new U3dHotfix.IGames.GRhythm1200_StudyChordWithVideo(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GRhythm1201_MusicScorePlyer), delegate { return new U3dHotfix.IGames.GRhythm1201_MusicScorePlyer(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GRhythm1202_ScoreRhythmStaticUI), delegate { return new U3dHotfix.IGames.GRhythm1202_ScoreRhythmStaticUI(); });
            // The type argument and the class the factory builds must be the same; otherwise
            // LGameInfo would create a different class from the one it registered.
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GSimple1001_InteractGameManage), delegate { return new U3dHotfix.IGames.GSimple1001_InteractGameManage(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GSimple1002_InteractGamePlayer), delegate { return new U3dHotfix.IGames.GSimple1002_InteractGamePlayer(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GSimple1003_VideoPlay), delegate { return new U3dHotfix.IGames.GSimple1003_VideoPlay(); });
            // A game class that is not registered here cannot be looked up through LGameInfo by
            // its type.
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GWait1004_TunerGame), delegate { return new U3dHotfix.IGames.GWait1004_TunerGame(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GWait1100_VideoExplainChordRhythm), delegate { return new U3dHotfix.IGames.GWait1100_VideoExplainChordRhythm(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GWait1101_MusicScoreOverview), delegate { return new U3dHotfix.IGames.GWait1101_MusicScoreOverview(); });
            U3dHotfix.IGames.LGameInfo.__Register(typeof(U3dHotfix.IGames.GWait1102_ChordsOneByOne), delegate { return new U3dHotfix.IGames.GWait1102_ChordsOneByOne(); });
        }
    }
}

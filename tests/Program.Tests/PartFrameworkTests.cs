/*
 * Registers MoveData as the data type linked to MovePart, then checks that HeroManage builds,
 * returns, re-adds and removes that part against the data HeroData holds. The Hero classes only
 * give the generic framework concrete types, and MovePart keeps whatever data it is handed.
 */
using CSUtils;
using U3dGame;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// U3dGame's part framework as a library: a manager builds a part for each data type linked to it.
    /// </summary>
    public class PartFrameworkTests
    {
        [Fact]
        public void PartManage_BuildsGetsAndRemovesTheLinkedParts()
        {
            // The link is registered on the type, before Init, so that Init can build a part for
            // the MoveData it finds.
            HeroManage.Registry_DataLinkPart(new MoveData(), "move", () => new MovePart(), null);
            var data = new HeroData();
            data.PartDataAdd(new MoveData { speed = 3 });
            var hero = new HeroManage();
            // Init builds a MovePart around the MoveData instance the data already holds, not
            // around a copy.
            hero.Init(data);

            var move = hero.PartGet<MovePart>();
            Assert.Equal(3, move.data.speed);
            Assert.Same(move.data, data.PartDataGet<MoveData>());
            Assert.Same(hero, move.obj);
            // Adding a part that exists returns that part instead of a second one.
            Assert.Same(move, hero.PartAdd<MovePart>());
            // JumpPart has no linked data type, so it can be neither added nor found.
            Assert.Null(hero.PartAdd<JumpPart>());
            Assert.Null(hero.PartGet<JumpPart>());

            hero.PartRemove<MovePart>();
            Assert.Null(hero.PartGet<MovePart>());
            // Removing the part also removes its data from the dictionary.
            Assert.Empty(data.partDataTypeId_partDataDic);
            // Added again, the part gets new data from the linked template.
            Assert.Equal(0, hero.PartAdd<MovePart>().data.speed);
            Assert.Equal(MoveData.id, Assert.Single(data.partDataTypeId_partDataDic.Keys));
        }
    }

    class HeroManage : IPartManage<HeroManage, HeroData, HeroPart, PartData>
    {
        protected override void __PartObjAdd(PartData partData, HeroPart part)
        {
        }
    }

    class HeroData : IPartManageData<HeroManage, HeroData, HeroPart, PartData>
    {
    }

    abstract class HeroPart : IPartBase<HeroManage, HeroData, HeroPart, PartData>
    {
    }

    class MoveData : PartData
    {
        /// <summary>
        /// This key files MoveData in partDataTypeId_partDataDic.
        /// </summary>
        public static readonly CInt4 id = CInt4.Get(10, 5, 1, 1);

        public override CInt4 m__typeId => id;

        public int speed;
    }

    class MovePart : HeroPart
    {
        public MoveData data;

        protected override void Init(IPartData partData)
        {
            // Init and ResetData both take the handed data as MoveData.
            data = (MoveData)partData;
        }

        protected override void ResetData(IPartData partData)
        {
            data = (MoveData)partData;
        }
    }

    class JumpPart : HeroPart
    {
        protected override void Init(IPartData partData)
        {
        }

        protected override void ResetData(IPartData partData)
        {
        }
    }
}

/*
 * Holds the state of one game instance: its identity fields are set once in the constructor and
 * are read-only outside the class, while the game object, JSON node, index, name, data dictionary
 * and sharing flag stay publicly writable.
 */
using CSimpleJSON;
using System.Collections.Generic;
using CSUtils;
using U3dUtils;
namespace U3dComm
{
    public class GameData
    {
        public int typeId { get; private set; }

        public string prefabPath { get; private set; }

        public string gameTypeName { get; private set; }

        public IGameBase gameObj;

        public JSONNode jsonNode;

        public int gameIndex;
        public string instanceId { get; private set; }

        public Dictionary<string, object> dataDic = new Dictionary<string, object>();

        public string gameName;

        /// <summary>
        /// 是否统一个游戏配置文件
        /// </summary>
        public bool multipleInstancesIsShare = false;

        public GameData(string instanceId, int typeId, string prefabPath, string gameTypeName)
        {
            this.instanceId = instanceId;
            this.typeId = typeId;
            this.prefabPath = prefabPath;
            this.gameTypeName = gameTypeName;
     

        }
        /// <summary>
        /// The hash code tells apart two instances that carry the same ids and names in log output.
        /// </summary>
        public string GetLogTag()
        {
            string r1 = string.Format("互动游戏【{0}..{1}..{2}..{3}_{4}.共享={5}.Hash={6}】", instanceId, gameTypeName, typeId, gameIndex, gameName, multipleInstancesIsShare, GetHashCode());

            return r1;
        }
    }
}

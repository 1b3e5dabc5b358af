/*
 * A monster entry with id, level and count, plus a wrapper that holds a list of them.
 */
using System;
using System.Collections.Generic;

namespace Net.WWW.Model
{
    [Serializable]
    public class MonsterCapsuleModel
    {
        public int Id;
        public int Level;
        public int Count;
    }

    [Serializable]
    public class MonsterCapsuleListModel
    {
        public List<MonsterCapsuleModel> MonsterList;
    }
}

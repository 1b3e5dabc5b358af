/*
 * One shared instance finds a grade's colour by casting the grade to int and indexing a fixed
 * table of four entries, so the table's order must follow the grades' numeric values.
 */
using Common.Types;
using UnityEngine;

namespace UI2.Common
{
    /// <summary>
    /// The colour each monster grade is shown in.
    /// </summary>
    public class GradeInfo
    {
        private readonly Info[] _infos =
        {
            new Info { Color = new Color32(200, 200, 200, 255) },
            new Info { Color = new Color32(60, 140, 255, 255) },
            new Info { Color = new Color32(170, 80, 255, 255) },
            new Info { Color = new Color32(255, 160, 30, 255) }
        };

        public static GradeInfo Instance { get; } = new GradeInfo();

        public Info GetInfo(MonsterGrade grade)
        {
            // A grade whose value is outside 0 to 3 throws.
            return _infos[(int)grade];
        }

        public class Info
        {
            public Color32 Color;
        }
    }
}

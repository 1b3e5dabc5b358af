/*
 * Component exposing a starting team, set in the Inspector.
 */
using Common.Types;
using UnityEngine;

namespace VirtualEnv
{
    public class DirectorEditorTeamSetter : MonoBehaviour
    {
        [SerializeField]
        public TeamType StartTeam;
    }
}

/*
 * Init hides the cube, MakeCube fills it in and shows it, and OnOpenCube hides it again.
 */
using Common.Types;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Craft
{
    /// <summary>
    /// Shows the made cube until it is opened.
    /// </summary>
    public class CraftMotion : MonoBehaviour
    {
        [SerializeField] private GameObject _cube;
        [SerializeField] private Image _cubeIcon;
        [SerializeField] private Text _gradeField;

        public void Init()
        {
            _cube.SetActive(false);
        }

        public void MakeCube(ConsumeGrade result)
        {
            // The sprite name is the prefix plus the grade's enum name, the same text the grade
            // field shows.
            _cubeIcon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + result);
            _gradeField.text = result.ToString();
            _cube.SetActive(true);
        }

        public void OnOpenCube()
        {
            _cube.SetActive(false);
        }
    }
}

using Common.StaticInfo;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Craft
{
    /// <summary>
    /// The craft screen's controls: a button per cube level of the design data with its costs,
    /// the button that opens a cube, and the player's arena point.
    /// </summary>
    public class CraftView : MonoBehaviour
    {
        [SerializeField] private CraftButton[] _craftButtons;
        [SerializeField] private Button _openButton;
        [SerializeField] private Text _arenaPointField;

        public void Init()
        {
            var manager = GetComponent<CraftManager>();
            var infos = StaticInfoManager.Instance.MakeCubeInfos.ConsumeElixirInfos;
            for (var i = 0; i < _craftButtons.Length; i++)
            {
                var info = infos[i];
                _craftButtons[i].Title.text = info.Grade.ToString();
                _craftButtons[i].ElixirTextField.text = info.Elixir.ToString();
                // A made cube takes one battery.
                _craftButtons[i].BatteryTextField.text = "1";
                _craftButtons[i].GetComponent<Button>().onClick.AddListener(() => manager.MakeCube(info.Level));
            }
            _openButton.onClick.AddListener(manager.RequestOpenCube);
            OnChangeArenaPoint();
        }

        public void OnChangeArenaPoint()
        {
            _arenaPointField.text = LobbyModel.Instance.ArenaPoint.ToString();
        }
    }
}

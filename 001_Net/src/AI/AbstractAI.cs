/*
 * Builds an AI behaviour from a string id: Create spawns a GameObject with the matching subclass,
 * fills the handler, team and actor fields, then calls Init. Subclasses act on turns through
 * OnChangeTurn and DoShot, which are empty by default.
 */
using Common.Types;
using UnityEngine;

namespace AI
{
	public abstract class AbstractAI : MonoBehaviour
	{
		/// AIを制御するハンドラ
		protected IAIHandler aiHandler;

		/// AI所有チーム
		protected TeamType team;

		/// アクターの情報
		protected ActorContainer actorContainer;

		public static AbstractAI Create( string aiId, IAIHandler aiHandler, TeamType team, ActorContainer actorContainer )
		{
			AbstractAI result = null;

			switch ( aiId )
			{
				case "DummyAI":
					result = new GameObject("DummyAI").AddComponent<DummyAI>();
					break;
				case "ShotToTeamAI":
					result = new GameObject( "ShotToTeamAI" ).AddComponent<ShotToTeamAI>();
					break;
				case "Tutorial2AI":
					result = new GameObject( "Tutorial2AI" ).AddComponent<Tutorial2AI>();
					break;
				case "ShotToLowHpAI":
					result = new GameObject( "ShotToLowHpAI" ).AddComponent<ShotToLowHpAI>();
					break;
				case "TrainingStageAI":
					result = new GameObject( "TrainingStageAI" ).AddComponent<TrainingStageAI>();
					break;
				// Unknown ids, including null, end here, so no GameObject is made and Create
				// returns null.
				default:
					break;
			}

			if ( result != null )
			{
				result.aiHandler = aiHandler;
				result.team = team;
				result.actorContainer = actorContainer;
				// Init runs only after the fields are assigned, so subclasses can use them there;
				// Awake has already run inside AddComponent, before assignment.
				result.Init();
			}

			return result;
		}

		/// AI初期化
		protected virtual void Init()
		{

		}

		/// ターンが更新されたときに呼び出される処理。
		/// 各AIが攻撃実行を決定するトリガーとして利用する
		public virtual void OnChangeTurn( TeamType currentTeam, bool turnSkipped )
		{

		}

		/// 攻撃実行トリガー後に呼び出される処理。
		/// 各AIが攻撃する際に呼び出す
		public virtual void DoShot()
		{

		}

		/// シーン開始時の init() の代わり
		protected virtual void Awake()
		{
		}
	}
}

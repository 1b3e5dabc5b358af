/*
 * Limits how often a sound path can restart by remembering, per path, the last controller whose
 * IgnoreDuplicateTime is nonzero. CanPlay allows the path while that controller is null or its
 * elapsed time has passed the window. AddPlayingController records the new controller and throws
 * if the old window is still open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Effect
{
	// 중복 audio을 컨트롤 하기 위한 매니저.
	public class AudioDuplicationManager
	{
		private Dictionary<string, AudioController> _playingControllers = new Dictionary<string, AudioController>();

		public void OnStartAudio( AudioController controller )
		{
		
		}

		public bool CanPlay( string path )
		{
			if ( !_playingControllers.ContainsKey( path ) )
				return true;

			AudioController controller = _playingControllers[path];
			if ( controller == null ) 
			{
				_playingControllers.Remove( path );
				return true;
			}

			if ( controller.IgnoreDuplicateTime == 0.0f )
				return true;

			// With IgnoreDuplicateTime 0.5, elapsed 0.3 blocks replay and 0.6 allows it.
			return controller.ElapsedTime > controller.IgnoreDuplicateTime;
		}

		public void AddPlayingController( string path, AudioController newController ) 
		{
			if ( newController.IgnoreDuplicateTime == 0.0f )
				return;

			// 유령 contorller가 있으면 일단 리스트에서 삭제
			if ( _playingControllers.ContainsKey( path ) && _playingControllers[path] == null ) 
			{
				_playingControllers.Remove( path );
			}

			if ( !_playingControllers.ContainsKey( path ) )
			{
				_playingControllers.Add( path, newController );
				return;
			}

			AudioController controller = _playingControllers[path];
			if ( controller.ElapsedTime < controller.IgnoreDuplicateTime )
			{
				throw new System.InvalidOperationException();
			}
			
			_playingControllers[path] = newController;
		}
	}
}

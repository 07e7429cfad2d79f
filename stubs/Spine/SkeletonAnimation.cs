// Stand-in for spine-unity's SkeletonRenderer and SkeletonAnimation (Spine.Unity): animation state only, stepped in Update on the engine frame loop; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        Skeleton _skeleton;

        public Skeleton skeleton
        {
            get
            {
                if (_skeleton == null)
                    _skeleton = new Skeleton();
                return _skeleton;
            }
        }

        // A copy made by Instantiate gets its own skeleton, with the same skin.
        internal override void ResetForClone()
        {
            base.ResetForClone();
            if (_skeleton != null)
            {
                string skin = _skeleton.SkinName;
                _skeleton = new Skeleton();
                _skeleton.SetSkin(skin);
            }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        AnimationState _state;

        public bool loop;
        public float timeScale = 1f;

        public AnimationState AnimationState
        {
            get
            {
                if (_state == null)
                    _state = new AnimationState();
                return _state;
            }
        }

        public string AnimationName
        {
            get
            {
                TrackEntry entry = AnimationState.GetCurrent(0);
                return entry == null ? null : entry.Animation.Name;
            }
            set
            {
                if (value == AnimationName)
                    return;
                if (string.IsNullOrEmpty(value))
                    AnimationState.ClearTracks();
                else
                    AnimationState.SetAnimation(0, value, loop);
            }
        }

        // A copy made by Instantiate gets its own state, starting the animation the original shows.
        internal override void ResetForClone()
        {
            base.ResetForClone();
            string name = AnimationName;
            _state = null;
            if (!string.IsNullOrEmpty(name))
                AnimationState.SetAnimation(0, name, loop);
        }

        public void ClearState()
        {
            AnimationState.ClearTracks();
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime * timeScale);
        }
    }
}

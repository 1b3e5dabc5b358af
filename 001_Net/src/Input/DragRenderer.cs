/*
 * Draws a drag gesture on screen with a press marker at the start, an input marker at the end and
 * a stretched line between them. Show and Hide switch the visuals on and off, and SetLine places
 * them in world space. SetLine also records the start position that Alert's shake returns to.
 * Awake must capture the press marker's scale before SetCancelAreaScale scales it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Input
{
    public class DragRenderer : MonoBehaviour
    {
        private static readonly float LineLengthRatio = 1f;

        [SerializeField] private Image _pressPoint;

        [SerializeField] private Image _inputPoint;

        [SerializeField] private RectTransform _line;

        [SerializeField] private Animator _anim;

        [SerializeField] private GameObject _renderParent;
        private Vector3 _originPressPointScale;
        private float _pressPointScale;
        private Coroutine _shakeRoutine;
        private Vector3 _originPos;

        /// <summary>
        /// Loads the prefab from the bundle, instantiates a new copy and returns its DragRenderer
        /// component.
        /// </summary>
        public static DragRenderer Create()
        {
            return Instantiate(BundleManager.Load<GameObject>("ui2/in_game:DragRenderer")).GetComponent<DragRenderer>();
        }

        private void Awake()
        {
            _originPressPointScale = _pressPoint.transform.localScale;
        }

        public void Show(bool playAnimation)
        {
            // The marker and line are reset on every call, even when the visuals are already
            // showing.
            _inputPoint.transform.localPosition = Vector3.zero;

            _line.sizeDelta = new Vector2(0f, 0f);

            // If the visuals are already active, the scale reset and animation below are skipped.
            if (_renderParent.activeInHierarchy)
                return;

            _renderParent.SetActive(true);

            _pressPoint.transform.localScale = _originPressPointScale;

            if (playAnimation)
            {
                _anim.enabled = true;
                _anim.Play("DragRender_Ani");
            }
        }

        public void Hide()
        {
            _renderParent.SetActive(false);
        }

        /// <summary>
        /// Sets the press marker to its Awake-captured scale times the given factor, with the
        /// animator turned off.
        /// </summary>
        public void SetCancelAreaScale(float scale)
        {
            _anim.enabled = false;
            _pressPointScale = scale;
            _pressPoint.transform.localScale = _originPressPointScale * scale;
        }

        public void SetLine(Vector3 startPosition, Vector3 endPosition)
        {
            if (!_pressPoint.gameObject.activeInHierarchy)
                return;

            // Both points are flattened to height 1, so the line lies in one horizontal plane.
            startPosition.y = 1;
            endPosition.y = 1;

            transform.position = startPosition;

            _originPos = transform.position;

            var vec = endPosition - startPosition;
            // For a zero-length drag the line keeps its previous size, which Show set to zero.
            if (vec.sqrMagnitude < float.Epsilon)
                return;

            var dist = vec.magnitude;
            vec.Normalize();

            _inputPoint.transform.position = endPosition;

            _line.gameObject.SetActive(true);
            // The line is centred at the midpoint and rotated to lie flat. For example, from
            // (0,1,0) to (0,1,2): dist 2, centre (0,1,1), height 2×35 = 70.
            _line.transform.position = startPosition + vec * dist / 2;
            _line.transform.forward = vec;
            _line.transform.Rotate(new Vector3(90f, 0f, 0f));
            _line.sizeDelta = new Vector2(110f, dist * 35f);
        }

        public void Alert()
        {
            // Stops any running shake so only one runs at a time.
            if (_shakeRoutine != null)
                StopCoroutine(_shakeRoutine);

            _shakeRoutine = StartCoroutine(AlertRoutine());
        }

        private void SetColor(Color color)
        {
            _pressPoint.color = color;
            _inputPoint.color = color;
        }

        public IEnumerator AlertRoutine()
        {
            SetColor(Color.red);

            var time = 0f;
            while (time < 0.5f)
            {
                time += Time.deltaTime;

                // Each frame, for half a second, offsets x and y by up to one unit from the stored
                // start position.
                var deltaPos = Random.insideUnitCircle;
                transform.position = _originPos + new Vector3(deltaPos.x, deltaPos.y, 0);

                yield return null;
            }

            transform.position = _originPos;
            SetColor(Color.white);
            _shakeRoutine = null;
        }
    }
}

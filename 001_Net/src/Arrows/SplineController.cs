/*
 * Samples a Catmull-Rom curve through a list of control points and builds a flat ribbon mesh along
 * it, shown on an arrow object instantiated from a bundle prefab. SetControlPoint copies the
 * points and marks the controller dirty. Update rebuilds only while dirty: it clears the previous
 * samples and vertices through RemoveSpline, samples with GenerateSpline, then meshes with
 * GenerateMesh. The sample and vertex lists are shared fields that generation only appends to, so
 * the clear must come first. Disabling or destroying the component destroys the arrow object, and
 * disabling marks it dirty again so re-enabling rebuilds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Arrows
{
    public class SplineController : MonoBehaviour
    {
        /// <summary>
        /// Working mesh created in Awake and refilled on each rebuild; the arrow displays copies of
        /// it.
        /// </summary>
        private Mesh _generatedMesh;
        private List<Vector3> _splinePoints = new List<Vector3>();
        private List<Vector3> _vertices = new List<Vector3>();
        private List<Vector3> _controlPoints = new List<Vector3>();

        public MeshFilter Mesh;
        /// <summary>
        /// Samples taken per curve segment between two neighbouring control points.
        /// </summary>
        public int SegmentCount = 50;
        /// <summary>
        /// Distance of each ribbon edge from the curve, so the full ribbon is twice this wide.
        /// </summary>
        public float Width = 50;

        public GameObject SplineObj;
        public bool IsDirty = true;

        private void Awake()
        {
            _generatedMesh = new Mesh();
        }
        
        private void Start()
        {
           
        }

        /// <summary>
        /// Copies the list, so later changes to the caller's list have no effect until this is
        /// called again.
        /// </summary>
        public void SetControlPoint(List<Vector3> controlPoints)
        {
            _controlPoints.Clear();
            _controlPoints.AddRange(controlPoints);
            IsDirty = true;
        }

        private void Update()
        {
            if (!IsDirty)
            {
                return;
            }
            

            // Passing false keeps the arrow object, so the new mesh replaces the one it already
            // shows.
            RemoveSpline(false);
            GenerateSpline(_controlPoints, SegmentCount);
            
            if (_splinePoints.Count > 0)
            {
                for (int i = 0; i < _splinePoints.Count; i++)
                {
                    if (i == _splinePoints.Count - 1)
                        break;

                    // Debug lines between consecutive samples show the sampled curve in the scene
                    // view.
                    Debug.DrawLine(_splinePoints[i], _splinePoints[i+1], Color.white);
                }
                GenerateMesh(_splinePoints);
            }

            IsDirty = false;

        }
        private void OnDestroy()
        {
            RemoveSpline(true);
        }

        private void OnDisable()
        {
            RemoveSpline(true);
            // The arrow object was just destroyed, so the next enabled Update must build it again.
            IsDirty = true;
        }

        public void RemoveSpline(bool includeObj = false)
        {
            _generatedMesh.Clear();
            _vertices.Clear();
            _splinePoints.Clear();
            
            if(includeObj)
                Destroy(SplineObj);
        }
        
        public void GenerateMesh(List<Vector3> points)
        {
            var triangles = new List<int>();
            // A quarter turn about the world up axis turns a segment's direction into its sideways
            // direction.
            var rotation = Quaternion.AngleAxis(90, Vector3.up);
            
            for (int i = 0; i < points.Count; i++)
            {
                if (i == 0)
                    continue;
                
                var previous = points[i - 1];
                var dir = (points[i] - previous).normalized;
                var normal = rotation * dir;
                // Flattening keeps the ribbon horizontal; a segment pointing straight up leaves a
                // zero vector here and collapses its pair of vertices onto the sample.
                normal.y = 0;
                normal.Normalize();

                normal *= Width;

                // Each pair sits at the start of its segment, so n samples give 2(n-1) vertices
                // and the last sample gets none; even indices are the left edge, odd the right.
                var left = previous + normal;
                var right = previous - normal;

                _vertices.Add(left);
                _vertices.Add(right);
            }

            Vector2[] uvsTemplate = new Vector2[4];
            uvsTemplate[0] = new Vector2(1, 0);
            uvsTemplate[1] = new Vector2(0, 0);
            uvsTemplate[2] = new Vector2(1, 1);
            uvsTemplate[3] = new Vector2(0, 1);


            // Example: 100 vertices give delta 0.005, so V runs from 0 up to 0.2475 along the
            // strip, while U alternates 1 for left and 0 for right from the template.
            float delta = (1/ (float)_vertices.Count) * 0.5f;
            var uvs = new List<Vector2>();
            for (int i = 0; i < _vertices.Count; i++)
            {
                var uvCopy = uvsTemplate[i % uvsTemplate.Length];
                // Template V values are only 0 or 1, so every vertex takes the computed V.
                if (uvCopy.y <= 1)
                {
                    uvCopy.y = delta * i * 0.5f;
                }

                uvs.Add(uvCopy);

                if (i < 2)
                    continue;
                
                // Each new vertex closes a triangle with the two before it, and swapping the first
                // two indices on odd vertices keeps one winding along the strip: vertex 2 gives
                // (0,1,2), vertex 3 gives (2,1,3).
                if (i % 2 == 0)
                {
                    triangles.Add(i - 2);

                    triangles.Add(i - 1);

                    triangles.Add(i);
                }
                else
                {
                    triangles.Add(i - 1);
                    
                    triangles.Add(i - 2);

                    triangles.Add(i);
                }
            }

            // Vertices are set before triangles because the mesh was cleared and Unity rejects
            // triangle indices beyond the current vertex count.
            _generatedMesh.vertices = _vertices.ToArray();
            _generatedMesh.triangles = triangles.ToArray();
            _generatedMesh.uv = uvs.ToArray();

            // After Destroy, Unity's overloaded equality reports the field as null, so a fresh
            // arrow is instantiated on the next build.
            if (SplineObj == null)
            {
                SplineObj = Instantiate(BundleManager.Load<GameObject>("prefab:Arrows/CurvedArrow"));
                SplineObj.transform.position = Vector3.zero;
            }

            // The arrow gets a copy, so the next Clear on _generatedMesh leaves the displayed mesh
            // intact; the copy it showed before is destroyed.
            Mesh mesh = Instantiate(_generatedMesh);
            mesh.name = "curve";
            Destroy(SplineObj.GetComponent<MeshFilter>().sharedMesh);
            SplineObj.GetComponent<MeshFilter>().sharedMesh = mesh;
        }
        
        /// <summary>
        /// Wraps an index around the list: below zero becomes the last index, the count itself
        /// becomes 0, anything above the count becomes 1; with five points, -1 gives 4, 5 gives 0
        /// and 7 gives 1.
        /// </summary>
        int ClampListPos(List<Vector3> points, int pos)
        {
            if (pos < 0)
            {
                pos = points.Count - 1;
            }
            
            if (pos > points.Count)
            {
                pos = 1;
            }
            else if (pos > points.Count - 1)
            {
                pos = 0;
            }
            return pos;
        }
        
        public void GenerateSpline(List<Vector3> controlPoints, int segmentCount)
        {
            if (controlPoints == null || segmentCount == 0)
                return;

            for (int i = 0; i < controlPoints.Count; i++)
            {
                // Each segment needs one point before and two after, so only indices 1 to Count-3
                // start one; fewer than four control points produce no samples.
                if (i == 0 || i == controlPoints.Count - 2 || i == controlPoints.Count - 1)
                    continue;

                Vector3 p0 = controlPoints[i - 1];
                Vector3 p1 = controlPoints[i];
                Vector3 p2 = controlPoints[i + 1];
                Vector3 p3 = controlPoints[i + 2];

                // With the default 50 the step is 0.02; t=0 is skipped and the loop stops before
                // 1, so each segment adds about 49 samples and no control point is sampled itself.
                float delta = 1f / segmentCount;
                for (float t = 0; t < 1f; t += delta)
                {
                    Vector3 point = CatmullRomSpline(t, p0, p1, p2, p3);

                    if(t > 0)
                        _splinePoints.Add(point);
                }
            }

        }

        public Vector3 CatmullRomSpline(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            // Uniform Catmull-Rom in polynomial form: t=0 gives p1, and at t=1 the terms sum to
            // p2, with the neighbours p0 and p3 shaping the tangents.
            Vector3 a = 0.5f * (2f * p1);
            Vector3 b = 0.5f * (p2 - p0);
            Vector3 c = 0.5f * (2f * p0 - 5f * p1 + 4f * p2 - p3);
            Vector3 d = 0.5f * (-p0 + 3f * p1 - 3f * p2 + p3);
            Vector3 pos = a + (b * t) + (c * t * t) + (d * t * t * t);

            return pos;
        }
    }
}

// Stand-in for UnityEngine.UI's BaseMeshEffect, VertexHelper and UIVertex (Unity engine; no
// renderer): a vertex helper holds a triangle stream.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            vertices.AddRange(stream);
        }

        public void Clear()
        {
            vertices.Clear();
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

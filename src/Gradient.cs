/*
 * Recolours a UI graphic's mesh with a vertical gradient. The bottom colour goes on the lowest
 * vertices and the top colour on the highest. ModifyMesh reads the triangle vertex stream,
 * ApplyGradient tints every vertex by its height, and the mesh is rebuilt from the tinted list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Sprites;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    [SerializeField]
    public Color32 topColor = Color.white;

    [SerializeField]
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;
        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        var count = vertexList.Count;
        if (count == 0)
            return;
        ApplyGradient(vertexList, 0, count);
        // The helper is cleared and refilled from the expanded triangle list, since the colours
        // were changed on copies.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        // The first pass finds the vertical extent, and the second maps each vertex's y into that
        // span.
        float top = vertexList[0].position.y, bottom = vertexList[0].position.y;
        for (var i = start; i < end; ++i)
        {
            var y = vertexList[i].position.y;
            if (y > top)
            {
                top = y;
            }
            else if (y < bottom)
            {
                bottom = y;
            }
        }

        var uiElementHeight = top - bottom;

        for (var i = start; i < end; ++i)
        {
            var uiVertex = vertexList[i];
            // For example, with bottom 0 and top 100, a vertex at y 25 gets t = 0.25, a quarter of
            // the way from bottomColor toward topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottom) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}

/*
 * Shifts each character quad of the mesh right by _textSpacing times its index, which widens the
 * gap between neighbouring characters by _textSpacing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



[AddComponentMenu("UI/Effects/TextSpacing")]
/// <summary>
/// 间距控件
/// </summary>
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1f;  // 字符间距——要调整的参数

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        List<UIVertex> texVertList = new List<UIVertex>();  // UIVertex文本属性数组
        vh.GetUIVertexStream(texVertList);  // 获取文本顶点数据
        int count = vh.currentIndexCount;  // 索引数量

        UIVertex vertex;
        // The vertex stream holds 6 entries per quad, for two triangles, while the vertex buffer
        // holds 4. i/6 is the quad index, and quad 0 (i below 6) is left in place.
        for (int i = 6; i < count; i++)
        {
            vertex = texVertList[i];  // 获取当前顶点
            vertex.position = vertex.position + new Vector3(_textSpacing * (i / 6), 0, 0);  // 将当前顶点进行平移
            texVertList[i] = vertex;  // 更新属性数组
            if (i % 6 <= 2)
            {
                // Stream entries 0 to 2 map to vertices 0 to 2 of the quad.
                vh.SetUIVertex(vertex, (i / 6) * 4 + i % 6);  // 将顶点属性更新到顶点数据
            }
            if (i % 6 == 4)
            {
                // Entry 4 maps to vertex 3, while entries 3 and 5 repeat vertices already written.
                // Example: i=10 is quad 1, entry 4, so it is moved by _textSpacing and written to
                // vertex 4+4-1=7.
                vh.SetUIVertex(vertex, (i / 6) * 4 + i % 6 - 1);  // 矩形需要三角面组成，这里对顶点进行同步
            }
        }
    }
}

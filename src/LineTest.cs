/*
 * Redraws a two-point line every frame between random spots on y = 0, exercising SetLineRenderer.
 */
using UnityEngine;

public class LineTest : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Integer Random.Range excludes its maximum, so start x runs from -5 to -1 and end x from
        // 0 to 4.
        SetLineRenderer(GetComponent<LineRenderer>(), Random.Range(-5, 0), 0, Random.Range(0, 5), 0);
    }

    public void SetLineRenderer(LineRenderer line, int startX, int startY, int endX, int endY)
    {
        line.gameObject.SetActive(true);
        line.SetVertexCount(2);
        Vector3 startPos = new Vector3(startX, startY, -100);
        Vector3 endpos = new Vector3(endX, endY, -100);

        line.SetPosition(0, startPos);
        line.SetPosition(1, endpos);
    }
}

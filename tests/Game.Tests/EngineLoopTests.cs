using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    // objMove walks a transform to each point in turn on the frame clock and calls back at the end.
    [Fact]
    public void ObjMoveReachesItsLastPointAndCallsBack()
    {
        var go = new GameObject("walker");
        var mover = go.AddComponent<objMove>();
        bool arrived = false;
        mover.Move(new List<Vector3> { new Vector3(3, 0, 0), new Vector3(3, 4, 0) }, 30f, false, () => arrived = true);
        for (int i = 0; i < 30 && !arrived; i++) PlayerLoop.Step();
        Assert.True(arrived);
        Assert.Equal(new Vector3(3, 4, 0), go.transform.localPosition);
        Object.DestroyImmediate(go);
    }
}

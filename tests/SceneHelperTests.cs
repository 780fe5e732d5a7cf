using UnityEngine;
using Xunit;

public class SceneHelperTests : SceneTest
{
    [Fact]
    public void CamaraFarPlaneSetsTheMainCameraFarPlaneOnStart()
    {
        Camera camera = null;
        Engine.Load(() =>
        {
            GameObject main = Engine.Create("Main Camera");
            main.tag = "MainCamera";
            camera = main.AddComponent<Camera>();
            camera.farClipPlane = 300;
            main.AddComponent<CamaraFarPlane>();
        });
        Engine.Step();
        Assert.Equal(1000f, camera.farClipPlane);
    }
}

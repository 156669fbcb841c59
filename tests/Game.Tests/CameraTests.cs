/*
 * These tests step Camera2D's follow and shake, and check the value ranges of Game1.RandomFloat.
 * The camera is updated repeatedly toward a far target until the target sits at screen centre
 * (640, 360). It is then shaken, and must return to exactly the same transformation.
 */
using Cameras;
using Microsoft.Xna.Framework;
using Xunit;

namespace BlossomTales2.Tests
{
    // Game1.CurrentLevel is null here, so the camera does not clamp to level bounds.
    public class CameraTests
    {
        [Fact]
        public void CameraFollowsTargetThenShakeMovesViewAndSettles()
        {
            Game1.CurrentLevel = null;
            Camera2D cam = new Camera2D();
            Vector2 target = new Vector2(2000, 1500);

            cam.Update(target);
            // After one update the centre lies strictly between 640 and the target's 2000, so the
            // follow is eased rather than a jump.
            Assert.True(cam.Center.X > 640 && cam.Center.X < 2000);
            for (int i = 0; i < 200; i++)
                cam.Update(target);
            Matrix still = cam.GetTransformation();
            Vector2 onScreen = Vector2.Transform(target, still);
            Assert.InRange(Vector2.Distance(onScreen, new Vector2(640, 360)), 0f, 1f);

            // The first four updates after Shake must change the matrix at least once. The next
            // 200 updates must bring it back exactly.
            cam.Shake(16, 0.9f);
            bool moved = false;
            for (int i = 0; i < 5; i++)
            {
                cam.Update(target);
                if (cam.GetTransformation() != still)
                    moved = true;
            }
            Assert.True(moved);
            for (int i = 0; i < 200; i++)
                cam.Update(target);
            // Exact equality requires the shake to decay to no offset at all, not merely to
            // something small.
            Assert.Equal(still, cam.GetTransformation());
        }

        [Fact]
        public void RandomFloatDividesTheWholeNumberRange()
        {
            for (int i = 0; i < 1000; i++)
            {
                // Whole numbers 400 to 799 divided by 1000 give 0.4 to 0.799; the 0.7995 bound
                // leaves room for float rounding but rejects 0.8. Likewise -314 to 313 over 100
                // gives -3.14 to 3.13.
                float f = Game1.RandomFloat(400, 800, 1000);
                Assert.InRange(f, 0.4f, 0.7995f);
                Assert.InRange(Game1.RandomFloat(-314, 314, 100), -3.14f, 3.135f);
            }
        }
    }
}

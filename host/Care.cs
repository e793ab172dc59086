public static class Care { public static void Makeup() { } public static void Toothbrush() { } }
public static class Games { public static void ColorSwitch() { } public static void WhackAMole() { } public static void NumberShooter() { } public static void DropTheBox() { } public static void KnifeHit() { } public static void SpaceRocket() { } public static void TowerJump() { } }

// Stand-in for NGUI, the UI kit the game's HUD is built with: the widgets' fields that the game reads
// and sets. UIJoystick.position is the touch stick's value, which the host sets.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }
public class UISlider : MonoBehaviour { public float value; }
public class UISprite : MonoBehaviour { public Color color; }
public class UITexture : MonoBehaviour {}
public class UIJoystick : MonoBehaviour { public Vector2 position; }

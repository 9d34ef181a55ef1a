using UnityEngine;

// Required on the main camera by HiddenItemsPanel.
public class CameraResolutionAdapterScript : MonoBehaviour
{
}

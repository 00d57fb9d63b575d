// Stand-in for NGUI's TypewriterEffect: added to a label to type its text out; here the text shows whole.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour {
}

// Stand-in for the Bloom image effect of Unity's Standard Assets: a camera component the game only
// finds and switches on or off. Nothing is rendered here.
using UnityEngine;

public class Bloom : MonoBehaviour
{
}

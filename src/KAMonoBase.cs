using UnityEngine;

/// <summary>
/// The game's MonoBehaviour base for its scene scripts.
/// </summary>
public class KAMonoBase : MonoBehaviour
{
}

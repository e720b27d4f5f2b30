using UnityEngine;

/// <summary>
/// Shows a field in the editor without letting it be changed.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}

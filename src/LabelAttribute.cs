using UnityEngine;

/// <summary>
/// Label attribute.
/// </summary>
public class LabelAttribute : PropertyAttribute {
	/// <summary>
	/// Holds the raw arguments as given, so an editor drawer can read any number of label values of
	/// any type.
	/// </summary>
	public readonly object[] Label;

	/// <summary>
	/// Initializes a new instance of the <see cref="LabelAttribute"/> class.
	/// </summary>
	/// <param name="Label">Label.</param>
	public LabelAttribute (params object[] Label){
		this.Label = Label;
	}
}

/// <summary>
/// Identify the kind of a prop and the kind of a person.
/// </summary>
public enum PropType{
	Small,
	Medium,
	Big,
	Boss
}
public enum PersonType {
	KidMale=0,
	KidFemale=1,
	TeenMale=2,
	TeenFemale=3,
	AdultMale=4,
	AdultFemale=5
}

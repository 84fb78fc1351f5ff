namespace Drareno.Controls
{
	/// <summary>
	/// What a MagicTextBox accepts. The names after the first seven are other spellings of them.
	/// </summary>
	public enum TextBoxDomain
	{
		Text,
		Numbers,
		PositiveNumbers,
		NonNegativeNumbers,
		Integers,
		PositiveIntegers,
		NonNegativeIntegers,

		Number = Numbers,
		Real = Numbers,
		Float = Numbers,
		SignedReal = Numbers,
		Positive = PositiveNumbers,
		FloatPos = PositiveNumbers,
		PositiveDecimal = PositiveNumbers,
		Real_nonNegative = NonNegativeNumbers,
		NonNegRealNumber = NonNegativeNumbers,
		Integer = Integers,
		SignedInteger = Integers,
		NaturalEither = PositiveIntegers,
		WholeEither = NonNegativeIntegers,
		NonNegativeInteger = NonNegativeIntegers
	}
}

namespace Dorvodor.Presenter.Plugin.Base.Views
{
	using System.Collections.Generic;
	using Dorvodor.Presenter.Plugin.Base.Model;

	/// <summary>
	/// The contract class between a Plugin and a Condition View.
	/// </summary>
	public interface IConditionView : IGenericView
	{
		/// <summary>
		/// Sets the conditional values.
		/// </summary>
		/// <param name="supportDatapoints">The conditional values.</param>
		void SetConditionalValues(List<ConditionalValue> supportDatapoints);
	}
}

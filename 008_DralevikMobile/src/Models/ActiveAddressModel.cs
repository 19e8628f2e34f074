using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.Models
{
	/// <summary>
	/// IsActive starts false and is set through SetField; Address and CombinedAddressString are
	/// plain auto-properties that bypass it.
	/// </summary>
	public class ActiveAddressModel : ExtendedBindableObject
	{
		/// <summary>
		/// Is this address active
		/// </summary>
		private bool _isActive = new bool();

		/// <summary>
		/// The address for this active object
		/// </summary>
		public AddressModel Address { get; set; }

		/// <summary>
		/// The combined address string
		/// </summary>
		public string CombinedAddressString { get; set; }

		/// <summary>
		/// Is this address active
		/// </summary>
		public bool IsActive { get => _isActive; set => SetField<bool>(ref _isActive, value, nameof(IsActive)); }
	}
}

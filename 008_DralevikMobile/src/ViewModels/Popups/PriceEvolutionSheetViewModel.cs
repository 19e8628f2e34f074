using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Controls.Chart;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModels.Tags;

namespace Dralevik.Mobile.ViewModels.Popups
{
	/// <summary>
	/// Fills the chart only when the sheet appears, from a task the caller has already started.
	/// </summary>
	public class PriceEvolutionSheetViewModel : BasePopupViewModel<PopupResult>
	{
		public event EventHandler<List<ChartEntry>> EntriesChanged;

		private string _dailyAveragePrice;

		public string DailyAveragePrice
		{
			get => _dailyAveragePrice;
			set => SetField(ref _dailyAveragePrice, value);
		}

		private readonly Task<PriceEvolutionModel> _getPriceEvolutionTaskResponse;

		public string ImageUrl { get; }

		public PriceEvolutionSheetViewModel(Task<PriceEvolutionModel> task, string imageUrl)
		{
			_getPriceEvolutionTaskResponse = task;
			ImageUrl = imageUrl;
		}

		/// <summary>
		/// async void: a failed task leaves the chart unfilled. Dates and Prices are
		/// assumed to have the same length.
		/// </summary>
		public override async void OnAppearing()
		{
			float summary = 0;
			PriceEvolutionModel response;
			try
			{
				response = await _getPriceEvolutionTaskResponse;
			}
			catch (Exception)
			{
				return;
			}

			var entries = new List<ChartEntry>();
			for (int i = 0; i < response.Dates.Count; i++)
			{
				entries.Add(new ChartEntry(response.Prices[i])
				{
					Label = DateTime.TryParse(response.Dates[i], out var result) ? result.ToShortMonthDayValue() : "-",
					ValueLabel = $"{response.CurrencySymbol} {response.Prices[i]}",
					IsRealValue = i == 0 || i == response.Dates.Count - 1 || response.RealPricesIndexes.Contains(i)
				});

				summary += response.Prices[i];
			}

			// A single point is repeated so the chart has a line to draw, e.g. [5] becomes [5, 5,
			// 5]. With no points at all, the list is left empty.
			if (entries.Count() == 1)
            {
				entries.Insert(0, entries[0]);
				entries.Add(entries.Last());
            }

			// Plain mean of all prices, e.g. 10, 12 and 14 give 12.00; no prices gives a float
			// NaN.
			var dailyAveragePrice = summary / response.Prices.Count;

			DailyAveragePrice = $"{response.CurrencySymbol}{dailyAveragePrice:0.00}";

			EntriesChanged?.Invoke(this, entries);
		}

		public override void OnDisappearing()
		{
		}
	}
}

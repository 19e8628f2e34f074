/*
 * Builds the page's item template, which makes one QuestionView per question entry, bound to that
 * entry's question, answer and link fields.
 */
using Xamarin.Forms;
using Dralevik.Mobile.Controls;

namespace Dralevik.Mobile.Pages {
    /// <summary>
    ///    Page to display the how it works info
    /// </summary>
    public partial class HowItWorksPage : global::Dralevik.Mobile.Pages.BaseContentPage {

        private DataTemplate CreateQuestionTemplate() {
            return new DataTemplate(() => {
                var questionView = new QuestionView();
                questionView.SetBinding(QuestionView.AnswerTextProperty, "Answer");
                questionView.SetBinding(QuestionView.LinkProperty, "MobileLink");
                // The command comes from the BindingContext of Root, not from the item's own
                // question data, so every row runs the page's one OpenLinkCommand.
                questionView.SetBinding(QuestionView.LinkCommandProperty, new Binding("BindingContext.OpenLinkCommand", source: this.Root));
                // Every view the template creates subscribes, so this page's handler receives taps
                // from all rows.
                questionView.QuestionTapped += this.OnQuestionTapped;
                questionView.SetBinding(QuestionView.QuestionTextProperty, "Question");
                return questionView;
            });
        }
    }
}

/*
 * List update payload filled by one constructor call; every property stays settable afterwards.
 */
namespace Dralevik.Mobile.Models.RequestModels.Lists
{
    public class ListUpdateModel
    {
        /// <summary>
        /// There is no parameterless constructor, so all four values must be supplied at once.
        /// </summary>
        public ListUpdateModel(int id, string name, bool makeItPrivate, string description)
        {
            Id = id;
            Name = name;
            MakeItPrivate = makeItPrivate;
            Description = description;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool MakeItPrivate { get; set; }

        public string Description { get; set; }
    }
}

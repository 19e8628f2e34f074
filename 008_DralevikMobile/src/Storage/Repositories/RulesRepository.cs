/*
 * Table access for cached store rules, inheriting every operation from BaseRepository without
 * changes.
 */
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Storage.Models;

namespace Dralevik.Mobile.Storage.Repositories
{
    public class RulesRepository : BaseRepository<RuleEntity>, IRulesRepository
    {
        public RulesRepository(IDatabaseConnectionProvider connectionProvider)
            : base(connectionProvider)
        {
        }
    }
}

/*
 * Declares context operations for detaching a tracked entity and for running a named stored
 * procedure, either synchronously or asynchronously, with parameters passed by name.
 */
using System.Collections.Generic;

using System.Threading.Tasks;

namespace Portal.Shared.Data.Interfaces
{
    public interface IContext
    {
        void Detach(object entity);
        object ExecuteProcedure(string procName, Dictionary<string, object> paramDictionary);
        Task<object> ExecuteProcedureAsync(string procName, Dictionary<string, object> paramDictionary);
    }
}

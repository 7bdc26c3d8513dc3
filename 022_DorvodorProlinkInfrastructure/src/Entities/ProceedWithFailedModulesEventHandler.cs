/*
 * Callback that returns whether to proceed despite the listed failed modules.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public delegate bool ProceedWithFailedModulesEventHandler(IList<Module> modules);
}

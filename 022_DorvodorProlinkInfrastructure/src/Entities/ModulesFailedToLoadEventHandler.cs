/*
 * Callback signature that receives the modules which failed to load.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.Prolink.Infrastructure.Entities
{
    public delegate void ModulesFailedToLoadEventHandler(IList<Module> modules);
}

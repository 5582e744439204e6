/*
 * Builds a dependency-injection service provider with no registered services.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace GallaTor.Hosting;

public static class DIHelper
{
    public static IServiceProvider GetEmptyServiceProvider()
    {
        // Each call creates a new collection and therefore a separate provider.
        return new ServiceCollection().BuildServiceProvider();
    }
}

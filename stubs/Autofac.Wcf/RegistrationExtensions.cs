// Stand-in for Autofac.Integration.Wcf (package Autofac.Wcf, not served here): only the
// UseWcfSafeRelease extension that ServiceModule calls.
using System;
using System.ServiceModel;
using Autofac.Builder;

namespace Autofac.Integration.Wcf;

public static class RegistrationExtensions
{
    /// <summary>
    /// On release, closes the WCF client, and aborts it where it is faulted or closing fails.
    /// </summary>
    public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> UseWcfSafeRelease<TLimit, TActivatorData, TRegistrationStyle>(
        this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        => registration.OnRelease(instance => Release(instance as ICommunicationObject));

    static void Release(ICommunicationObject client)
    {
        if (client == null)
            return;
        try
        {
            if (client.State == CommunicationState.Faulted)
                client.Abort();
            else
                client.Close();
        }
        catch (Exception)
        {
            client.Abort();
        }
    }
}

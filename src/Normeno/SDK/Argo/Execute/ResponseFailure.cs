/*
 * Failure callback that takes a sender string and the exception.
 */
using System;

namespace Normeno.SDK.Argo.Execute
{
    public delegate void ResponseFailure(String sender, Exception exception);
}

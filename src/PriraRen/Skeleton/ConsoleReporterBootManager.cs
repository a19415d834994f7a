/*
 * Does no setup of its own; Init only marks boot as finished.
 */
using UnityEngine;

namespace PriraRen.Skeleton
{
    public class ConsoleReporterBootManager : AbstractBootInstance
    {
        public override void Init()
        {
            IsBootFinished = true;
        }
    }
}

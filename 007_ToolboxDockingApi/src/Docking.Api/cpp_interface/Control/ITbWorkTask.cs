/*
 * Extends the init task with what a calculation run needs: stereo mode, the external cache
 * setting, the calc service, the target chemical, a timeout flag, and factories for chemicals and
 * nested work tasks.
 */
using Toolbox.Docking.Api.Chemical;
using Toolbox.Docking.Api.Control;

using System;
using System.Collections.Generic;

namespace Toolbox.Docking.Api.Control
{
    public interface ITbWorkTask : ITbInitTask, IDisposable
    {
        bool StereoMode { get; }

        bool UseCalculatorExternalCache { get; }

        ITbCalcService CalcService { get; }

        /// <summary>
        /// Any problem with the given SMILES is reported through the out string.
        /// </summary>
        Chemical.Chemical CreateChemical(string nonCanonicSmiles, out string problem);

        Chemical.Chemical CreateChemical(int cas, string nonCanonicSmiles, IEnumerable<string> names, out string problem);

        Chemical.Chemical TargetChemical { get; }

        bool IsTimeOut { get; }

        ITbWorkTask CreateSubWorkTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);
    }
}

using UnityEngine;
using System;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }

    /// <summary>
    /// R is limited to Result, so any result handed to onResult exposes getStatus.
    /// </summary>
    public interface ResultCallback<R>
        where R : Result
    {
        void onResult(R arg_Result_1);
    }
}

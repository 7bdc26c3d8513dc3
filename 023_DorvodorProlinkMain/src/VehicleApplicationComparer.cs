/*
 * Orders vehicle applications by Description, then by Version when descriptions are equal, using
 * the types' own CompareTo methods.
 */
using System;
using System.Collections.Generic;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;

namespace Dorvodor.Prolink.Main
{
    public class VehicleApplicationComparer :
        IComparer<VehicleApplication>
    {
        #region IComparer<VehicleApplication> Members

        public int Compare(
            VehicleApplication x, VehicleApplication y)
        {
            // Nulls come first: two nulls are equal, and a null sorts before any non-null
            // instance.
            if (x == null && y == null)
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            int descriptionComparisonResult = x.Description
                .CompareTo(y.Description);

            if (descriptionComparisonResult != 0)
                return descriptionComparisonResult;

            return x.Version.CompareTo(y.Version);
        }

        #endregion
    }
}

/*
 * Maps a device model identifier to the identifier of the device type it belongs to, comparing the
 * input Guid against the model constants in AppIdentifiers. Resolve runs one long if/else-if chain
 * from top to bottom, and the first branch whose list holds the model sets the result. Any input
 * that no branch matches, including Guid.Empty, returns AppIdentifiers.idDevicesType. The class
 * keeps no state, so calls need no order and the same input always gives the same result.
 */
using System;
using track.domain;

namespace track.application.Helpers
{
    /// <summary>
    /// Every mapping lives in the branches of Resolve rather than in a table, so adding a model
    /// means adding it to one branch's condition.
    /// </summary>
    public static class DeviceTypeFromModelResolver
    {
        /// <summary>
        /// Never throws: it only compares Guids with == and assigns constants, so every input,
        /// known or not, yields some AppIdentifiers value.
        /// </summary>
        public static Guid Resolve(Guid idDevicesTypeModel)
        {
            // Starts from the general device type, so an input that no branch recognises falls
            // through to this value unchanged; the empty check below returns this same value
            // early.
            Guid id = AppIdentifiers.idDevicesType;

            // Returns the fallback at once for Guid.Empty, without comparing it against any model
            // constant.
            if (idDevicesTypeModel == Guid.Empty)
                return id;

            // Conditions are tested top to bottom and the chain stops at the first true one, so a
            // model listed in several branches resolves to the earliest of them. For example,
            // idDevicesTypeModelGRFOH02 matches here, and the chain ends without testing any later
            // branch.
            if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1200 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1500 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASRPEH2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLULA03 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10E ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10M ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACCR10MW ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAC9500 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAC4500 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACS20R ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFOH02)
            {
                // These eleven models resolve to the same value as the fallback; the branch still
                // matters because matching here stops the later branches from being tested.
                id = AppIdentifiers.idDevicesType;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMA300 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTF1700)
            {
                // Example: idDevicesTypeModelASTF1700 fails the eleven comparisons above, matches
                // the second comparison here, and this assignment becomes the result.
                id = AppIdentifiers.idDevicesTypeZKBioRFID;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRSC403)
            {
                // GRSC403 is the only model mapped to idDevicesTypeZKRFID, which is a different
                // constant from the idDevicesTypeZKBioRFID set just above.
                id = AppIdentifiers.idDevicesTypeZKRFID;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFP1022 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASF09 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBCFP160 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRIN01 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRZS922 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRS080C ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBC200 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF800 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRK0100 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBC100 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRF220)
            {
                id = AppIdentifiers.idDevicesTypeZKiClock;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMB700 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMB800 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA300 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFA1 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFF202 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFF210 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPFFP01 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelSpeedFaceRFID ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPPFXPRO ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelEFace10)
            {
                // GRA300 lands here while the similarly named GRA300W goes to idDevicesTypeAnviz,
                // because each comparison is an exact Guid match and never a match on a name
                // prefix. GRFF210, whose image DeviceTypeModelImagePaths uses as its default, is
                // also in this group of ten.
                id = AppIdentifiers.idDevicesTypeZKiFace;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASMA500 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS160 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS260 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelAS460)
            {
                id = AppIdentifiers.idDevicesTypeZKInbio;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC31 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC32 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASC33)
            {
                // ASC31, ASC32 and ASC33 map to idDevicesTypeZKC3, while EC16 below gets its own
                // type even though the image table gives it the ASC33 picture.
                id = AppIdentifiers.idDevicesTypeZKC3;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelEC16)
            {
                id = AppIdentifiers.idDevicesTypeZKEC16;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTRULA06 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTRULA12)
            {
                id = AppIdentifiers.idDevicesTypeUHF;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASFR1200 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASPFFD07 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTDFP05)
            {
                id = AppIdentifiers.idDevicesTypeZkUniversal;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA300W ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRA350 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRD200 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRWP01)
            {
                id = AppIdentifiers.idDevicesTypeAnviz;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBL00)
            {
                id = AppIdentifiers.idDevicesTypeSupremaBiolite;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBT00)
            {
                id = AppIdentifiers.idDevicesTypeSupremaBiostation;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEP0)
            {
                id = AppIdentifiers.idDevicesTypeSupremaBioEntry;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEW0)
            {
                id = AppIdentifiers.idDevicesTypeSupremaBioEntryW;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBT02)
            {
                id = AppIdentifiers.idDevicesTypeSupremaBiostation2;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFS00)
            {
                id = AppIdentifiers.idDevicesTypeSupremaFacestation;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXP00)
            {
                id = AppIdentifiers.idDevicesTypeSupremaXPass;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBLN2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBTA2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRBTL2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEW2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBEP2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGBBER2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXP02 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXPS2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRXPD2 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFS02 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFL00 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelFaceStationF2)
            {
                // Twelve models share idDevicesTypeSuprema2, while GRBL00, GRBT00, GBBEP0, GBBEW0,
                // GRBT02, GRFS00 and GRXP00 each get a separate Suprema type in the branches
                // above.
                id = AppIdentifiers.idDevicesTypeSuprema2;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC500 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC510 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC200 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC210 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRAC220)
            {
                id = AppIdentifiers.idDevicesTypeVirdi;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACPB02)
            {
                id = AppIdentifiers.idDevicesTypeKimaldi;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR01 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR02 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTLPR03)
            {
                id = AppIdentifiers.idDevicesTypeLPR;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTPCC01 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelASTPCC02)
            {
                id = AppIdentifiers.idDevicesTypeCountPeople;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRATRBC)
            {
                id = AppIdentifiers.idDevicesTypeTaskDevice;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelACAR014)
            {
                id = AppIdentifiers.idDevicesTypeKMTronic;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelT58)
            {
                id = AppIdentifiers.idDevicesTypeT58;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelGRFT100)
            {
                id = AppIdentifiers.idDevicesTypeZKPatrol;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelQMPP102 ||
                idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelQMPP103)
            {
                id = AppIdentifiers.idDevicesTypeLedPanel;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelNG)
            {
                // From this branch to the end, each condition holds a single model, so each of
                // these types has exactly one model in this method that resolves to it.
                id = AppIdentifiers.idDevicesTypeNG;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelPCBoxTV)
            {
                id = AppIdentifiers.idDevicesTypePCboxTV;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelMobile)
            {
                id = AppIdentifiers.idDevicesTypeMobile;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelRaspberry)
            {
                id = AppIdentifiers.idDevicesTypeRaspberry;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelDahua)
            {
                id = AppIdentifiers.idDevicesTypeDahua;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelShelly)
            {
                id = AppIdentifiers.idDevicesTypeShelly;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelUniView)
            {
                id = AppIdentifiers.idDevicesTypeUniView;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelSafireSmart)
            {
                id = AppIdentifiers.idDevicesTypeSafire;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelTimmyteco)
            {
                id = AppIdentifiers.idDevicesTypeTimmyteco;
            }
            else if (idDevicesTypeModel == AppIdentifiers.idDevicesTypeModelHikvisionK1T342)
            {
                id = AppIdentifiers.idDevicesTypeHikvision;
            }

            // Every non-empty input reaches this return. A model in no branch, such as GRF101,
            // GRBM00 or GRBMP2, which do have images in DeviceTypeModelImagePaths, returns
            // idDevicesType just as the first branch's models do, so a caller cannot tell an
            // unlisted model from one of those eleven by the result alone.
            return id;
        }
    }
}

/*
 * Members are implicitly numbered from 0, so Equal is the default.
 */
namespace track.application.Enums;

public enum FilterOperator
{
    Equal,
    Like,
    In,
    Between,
    GreaterThan,
    GreaterThanOrEqual,
    LessThan,
    LessThanOrEqual,
    IsNull,
    IsNotNull
}

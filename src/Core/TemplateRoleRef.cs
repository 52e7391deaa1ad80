/*
 * Declares an immutable record of three strings, compared by value.
 */
namespace RalteLin.Core;

public sealed record TemplateRoleRef(string Id, string Kind, string VisualizationSource);

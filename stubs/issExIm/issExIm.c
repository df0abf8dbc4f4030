/*
 * Stand-in for issExIm.dll, the installer's native library that exports and imports scheduled
 * reports and fills the report catalogue tables. It does none of that work: each function only
 * reports success and, when the environment variable ISSEXIM_LOG names a file, appends a line
 * naming the call and its arguments to that file.
 * Build: gcc -shared -fPIC -o libissExIm.so issExIm.c (Mono finds it for "issExIm.dll").
 */
#include <stdio.h>
#include <stdlib.h>

typedef struct {
    const char *Name;
    const char *file_path;
    const char *message;
} ISS_EXIM_PARAMS;

static int record(const char *call, const char *first, const char *second)
{
    const char *log = getenv("ISSEXIM_LOG");
    FILE *file;
    if (log == NULL || (file = fopen(log, "a")) == NULL)
        return 0;
    fprintf(file, "%s %s %s\n", call, first ? first : "", second ? second : "");
    fclose(file);
    return 0;
}

int issExImImportSchRptFromissch_ET6(ISS_EXIM_PARAMS *params) { return record("issExImImportSchRptFromissch_ET6", params->Name, params->file_path); }
int issExImExportSchRpt_ET6(ISS_EXIM_PARAMS *params) { return record("issExImExportSchRpt_ET6", params->Name, params->file_path); }
int issExImImportSchRptFromissch(ISS_EXIM_PARAMS *params) { return record("issExImImportSchRptFromissch", params->Name, params->file_path); }
int issExImExportSchRpt(ISS_EXIM_PARAMS *params) { return record("issExImExportSchRpt", params->Name, params->file_path); }
int issPopulateELCTable(const char **reportPath) { return record("issPopulateELCTable", *reportPath, NULL); }
int Populate_Cnfg_Reports_Mast_ET(const char *path) { return record("Populate_Cnfg_Reports_Mast_ET", path, NULL); }
int Populate_Cnfg_Reports_Group_Mast_ET(const char *path) { return record("Populate_Cnfg_Reports_Group_Mast_ET", path, NULL); }
int Populate_Cnfg_RptGroup_SubGroup_Rel_ET(const char *path) { return record("Populate_Cnfg_RptGroup_SubGroup_Rel_ET", path, NULL); }
int Populate_Cnfg_Reports_Group_Rel_ET(const char *path) { return record("Populate_Cnfg_Reports_Group_Rel_ET", path, NULL); }
int Populate_Cnfg_RptGroup_CatGroup_Rel_ET(const char *path) { return record("Populate_Cnfg_RptGroup_CatGroup_Rel_ET", path, NULL); }
int Populate_Cnfg_RptGroup_Catgories_Rel_ET(const char *path) { return record("Populate_Cnfg_RptGroup_Catgories_Rel_ET", path, NULL); }

int issManageCategoryValueToTable_ET(int parentId, const char *groupName, const char *path)
{
    char parent[16];
    snprintf(parent, sizeof parent, "%d", parentId);
    record("issManageCategoryValueToTable_ET", parent, groupName);
    return 0;
}

-- Schema of addon_whitelist.s3d, the add-on lists read by cBrowserCleanerGlobal: allowed add-ons
-- (addon_whitelist) and add-ons known to be safe by exact name (addon_safelist) or by name with
-- HTML tags removed (addon_safelist_like). browser and type are enumBrowser and enumAddonType
-- numbers. The lists ship empty.
CREATE TABLE addon_whitelist (id INTEGER PRIMARY KEY, browser INTEGER, type INTEGER, browser_addon TEXT);
CREATE TABLE addon_safelist (id INTEGER PRIMARY KEY, browser INTEGER, type INTEGER, browser_addon TEXT);
CREATE TABLE addon_safelist_like (id INTEGER PRIMARY KEY, browser INTEGER, type INTEGER, browser_addon TEXT);

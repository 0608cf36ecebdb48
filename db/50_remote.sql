-- Tables read only by the XML-RPC data server stand-in (stubs/XmlRpcServer), loaded after
-- 10_schema.sql/20_seed.sql by stubs/db/start-db.sh. The server also reads t_kp_3h, t_ace_swepam_1h,
-- t_goes_proton_1h, t_swpc_spe_event_list, t_table_index, net_t_chart_style,
-- net_t_chart_data_config and the image tables of 20_seed.sql. Times are text (yyyyMMdd...).
-- Seed rows: the same March 2012 storm period, monthly values 2010-2013.

-- The data catalogue getIndexList sends and getData reads: a tree (pid) of series; datacode names a
-- series, index_name/timefield/valuefield say where its values are (t_table_index). type is
-- 'value' (a data series), 'path' (an image table) or 'node' (a group).
DROP TABLE IF EXISTS net_t_remote_index;
CREATE TABLE net_t_remote_index (
  id             NUMBER(10) PRIMARY KEY,
  pid            NUMBER(10),
  name           VARCHAR2(100),
  datacode       VARCHAR2(100),
  badvalue       VARCHAR2(50),
  type           VARCHAR2(10),
  timeformat     VARCHAR2(20),
  dateoff        VARCHAR2(20),
  querycondition VARCHAR2(100),
  tip            VARCHAR2(200),
  index_name     VARCHAR2(100),
  timefield      VARCHAR2(50),
  valuefield     VARCHAR2(50)
);

-- Solar image tree of the image viewer (getAnalyseSunConfig / getAnalyseSunData): sqltext selects
-- (time, path) from an index key written between degree signs, as NET_T_CHART_DATA_CONFIG does.
DROP TABLE IF EXISTS net_t_sun_image_config;
CREATE TABLE net_t_sun_image_config (
  id         NUMBER(10) PRIMARY KEY,
  pid        NUMBER(10),
  name       VARCHAR2(100),
  sqltext    VARCHAR2(1000),
  fileserver VARCHAR2(50),
  timefield  VARCHAR2(50),
  sql4096    VARCHAR2(1000)
);

-- Daily solar and geomagnetic summary (SWPC): F10.7, sunspot numbers (SWPC, SIDC), flare counts,
-- the SWPC Ap and its eight estimated 3-hour Kp values. The definitive (GFZ) Kp is t_kp_3h.
DROP TABLE IF EXISTS t_solar_daily;
CREATE TABLE t_solar_daily (
  day      VARCHAR2(8) PRIMARY KEY,
  f107     NUMBER(6,1),
  ssn_swpc NUMBER(4),
  ssn_sidc NUMBER(4),
  flare_c  NUMBER(3),
  flare_m  NUMBER(3),
  flare_x  NUMBER(3),
  ap_swpc  NUMBER(4),
  kp_1 NUMBER(3,1), kp_2 NUMBER(3,1), kp_3 NUMBER(3,1), kp_4 NUMBER(3,1),
  kp_5 NUMBER(3,1), kp_6 NUMBER(3,1), kp_7 NUMBER(3,1), kp_8 NUMBER(3,1)
);

-- Monthly means: adjusted F10.7 and sunspot number; flag names the sunspot series ('ri').
DROP TABLE IF EXISTS t_solar_monthly;
CREATE TABLE t_solar_monthly (
  month VARCHAR2(6),
  flag  VARCHAR2(10),
  f107  NUMBER(6,1),
  ssn   NUMBER(6,1),
  PRIMARY KEY (month, flag)
);

-- Daily >2 MeV electron fluence at GEO (GOES), electrons/cm2-sr-day.
DROP TABLE IF EXISTS t_goes_electron_1d;
CREATE TABLE t_goes_electron_1d (
  day        VARCHAR2(8) PRIMARY KEY,
  e2_fluence NUMBER(14)
);

-- Daily coronal hole index of the Pch page, and the AIA 193 images it is read from.
DROP TABLE IF EXISTS t_pch_index_1d;
CREATE TABLE t_pch_index_1d (
  day VARCHAR2(8) PRIMARY KEY,
  pch NUMBER(8,1)
);
DROP TABLE IF EXISTS t_sdo_aia193_image;
CREATE TABLE t_sdo_aia193_image (day_hhmm VARCHAR2(12), path VARCHAR2(400));
DELETE FROM t_table_index WHERE index_name IN ('T_SOLAR_DAILY', 'T_SDO_AIA193_IMAGE', 'T_GOES_ELECTRON_1D');
INSERT INTO t_table_index (index_name, table_name, db_name, fileserver) VALUES ('T_SOLAR_DAILY', 't_solar_daily', 'sepcdb', NULL);
INSERT INTO t_table_index (index_name, table_name, db_name, fileserver) VALUES ('T_GOES_ELECTRON_1D', 't_goes_electron_1d', 'sepcdb', NULL);
INSERT INTO t_table_index (index_name, table_name, db_name, fileserver) VALUES ('T_SDO_AIA193_IMAGE', 't_sdo_aia193_image', 'sepcdb', 'sepcdata');


-- Catalogue. Category, source, then the product whose name is the series' style template
-- (StyleTempletes/<product>.xml); getIndexList sends rows by id and a parent must come before its
-- children, so the groups take ids below their series.
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-30, NULL, 'Solar wind', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-29, -30, 'ACE', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-28, -29, 'ACE_SWEPAM_1H', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-20, NULL, 'Energetic particles', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-19, -20, 'GOES', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-18, -19, 'GOES_PROTON_1H', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-17, -19, 'GOES_ELECTRON_1D', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-10, NULL, 'Geomagnetic and solar indices', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-9, -10, 'GFZ', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-8, -9, 'GFZ_KP_3H', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-7, -10, 'SWPC', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (-6, -7, 'SWPC_DAILY_1D', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (3, -28, 'Speed (km/s)', 'ACE.SWEPAM.SPEED.1H', '-9999.9', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Solar wind bulk speed at L1 - hourly', 'ACE_SWEPAM', 'tm', 'speed');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (4, -28, 'Density (p/cc)', 'ACE.SWEPAM.DENSITY.1H', '-9999.9', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Solar wind proton density at L1 - hourly', 'ACE_SWEPAM', 'tm', 'density');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (5, -28, 'Temperature (K)', 'ACE.SWEPAM.TEMPERATURE.1H', '-99999', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Solar wind ion temperature at L1 - hourly', 'ACE_SWEPAM', 'tm', 'temperature');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (8, -18, 'Proton >10 MeV (pfu)', 'GOES.PROTON.P10.1H', '-99999', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Integral proton flux >10 MeV - hourly', 'GOES_PROTON', 'tm', 'p10');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (9, -18, 'Proton >50 MeV (pfu)', 'GOES.PROTON.P50.1H', '-99999', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Integral proton flux >50 MeV - hourly', 'GOES_PROTON', 'tm', 'p50');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (10, -18, 'Proton >100 MeV (pfu)', 'GOES.PROTON.P100.1H', '-99999', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Integral proton flux >100 MeV - hourly', 'GOES_PROTON', 'tm', 'p100');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (11, -17, 'Electron >2 MeV fluence', 'GOES.ELECTRON.E2.1D', '-1', 'value', 'YYYYMMDD', NULL, NULL, 'Daily >2 MeV electron fluence at GEO', 'T_GOES_ELECTRON_1D', 'day', 'e2_fluence');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (13, -8, 'Kp', 'GFZ.KP.3H', '-1', 'value', 'YYYYMMDDHHMM', NULL, NULL, 'Planetary Kp index - 3-hourly', 'KP', 'tm', 'kp');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (14, -6, 'Ap (SWPC)', 'SWPC.AP.1D', '-1', 'value', 'YYYYMMDD', NULL, NULL, 'Daily planetary Ap index', 'T_SOLAR_DAILY', 'day', 'ap_swpc');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (15, -6, 'F10.7 (sfu)', 'SWPC.F107.1D', '-1', 'value', 'YYYYMMDD', NULL, NULL, 'Observed 10.7 cm solar radio flux', 'T_SOLAR_DAILY', 'day', 'f107');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (16, -6, 'Sunspot number (SWPC)', 'SWPC.SSN.1D', '-1', 'value', 'YYYYMMDD', NULL, NULL, 'Daily sunspot number', 'T_SOLAR_DAILY', 'day', 'ssn_swpc');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (20, NULL, 'Solar images', NULL, NULL, 'node', NULL, NULL, NULL, NULL, NULL, NULL, NULL);
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (21, 20, 'SOHO EIT 304', 'T_SOHO_EIT_304_IMAGE', NULL, 'path', 'YYYYMMDDHHMM', NULL, NULL, 'EUV 304 A - 6-hourly', 'T_SOHO_EIT_304_IMAGE', 'day_hhmm', 'path');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (22, 20, 'SOHO LASCO C3', 'T_SOHO_LASCO_C3_IMAGE', NULL, 'path', 'YYYYMMDDHHMM', NULL, NULL, 'White-light coronagraph - 6-hourly', 'T_SOHO_LASCO_C3_IMAGE', 'day_hhmm', 'path');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (23, 20, 'SDO HMI magnetogram', 'T_SDO_HMI_MAG_IMAGE', NULL, 'path', 'YYYYMMDDHHMMSS', NULL, NULL, 'Line-of-sight magnetogram', 'T_SDO_HMI_MAG_IMAGE', 'day_hhmmss', 'path');
INSERT INTO net_t_remote_index (id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip, index_name, timefield, valuefield) VALUES (24, 20, 'SDO AIA 193', 'T_SDO_AIA193_IMAGE', NULL, 'path', 'YYYYMMDDHHMM', NULL, NULL, 'EUV 193 A - coronal holes', 'T_SDO_AIA193_IMAGE', 'day_hhmm', 'path');

-- Solar image tree.
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (1, NULL, 'SOHO', NULL, NULL, NULL, NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (2, 1, 'EIT 304', 'select day_hhmm, path from °T_SOHO_EIT_304_IMAGE°', 'sepcdata', 'day_hhmm', NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (3, 1, 'LASCO C3', 'select day_hhmm, path from °T_SOHO_LASCO_C3_IMAGE°', 'sepcdata', 'day_hhmm', NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (4, 1, 'MDI magnetogram', 'select day_hhmm, path from °T_SOHO_DOPPLER_MAG_IMAGE°', 'sepcdata', 'day_hhmm', NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (5, NULL, 'SDO', NULL, NULL, NULL, NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (6, 5, 'HMI magnetogram', 'select day_hhmmss, path from °T_SDO_HMI_MAG_IMAGE° where pixel = 1024', 'sepcdata', 'day_hhmmss', 'select day_hhmmss, path from °T_SDO_HMI_MAG_IMAGE° where pixel = 4096');
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (7, 5, 'AIA 193', 'select day_hhmm, path from °T_SDO_AIA193_IMAGE°', 'sepcdata', 'day_hhmm', NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (8, NULL, 'Ground-based', NULL, NULL, NULL, NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (9, 8, 'Chromosphere', 'select day_hhmmss, path from °T_MANEU_SUNCHROMO_IMAGE°', 'sepcdata', 'day_hhmmss', NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (10, 8, 'Photosphere', 'select day_hhmmss, path from °T_MANEU_SUNPHOTO_IMAGE°', 'sepcdata', 'day_hhmmss', NULL);
INSERT INTO net_t_sun_image_config (id, pid, name, sqltext, fileserver, timefield, sql4096) VALUES (11, 8, 'Corona', 'select day_hhmmss, path from °T_MANEU_SUNCOR_IMAGE°', 'sepcdata', 'day_hhmmss', NULL);

-- Daily summary, 1-15 March 2012 (X5.4 flare on the 7th, Kp 8 storm on the 9th).
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120301', 106.4, 80, 55, 4, 0, 0, 6, 2.0, 1.7, 1.3, 1.0, 1.3, 2.0, 1.7, 1.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120302', 110.2, 95, 64, 6, 1, 0, 6, 1.3, 2.3, 2.0, 1.7, 1.0, 1.3, 1.7, 2.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120303', 114.5, 104, 71, 7, 2, 0, 9, 2.0, 2.3, 3.0, 2.7, 2.3, 1.7, 2.0, 2.3);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120304', 121.3, 120, 83, 9, 3, 0, 9, 2.7, 3.0, 2.3, 2.0, 1.7, 2.0, 2.3, 2.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120305', 133.4, 139, 97, 8, 5, 1, 12, 2.3, 2.7, 3.3, 2.7, 2.3, 2.0, 2.7, 3.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120306', 139.0, 123, 86, 10, 1, 0, 6, 1.0, 1.3, 2.0, 1.3, 1.0, 2.0, 2.3, 1.3);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120307', 149.2, 132, 92, 6, 2, 2, 16, 3.0, 4.0, 3.0, 3.3, 2.0, 3.0, 3.0, 3.3);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120308', 139.5, 116, 81, 5, 0, 0, 47, 2.0, 2.0, 2.3, 3.0, 5.0, 6.0, 6.0, 7.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120309', 140.1, 112, 78, 7, 1, 0, 84, 8.0, 7.3, 6.0, 6.0, 5.0, 5.0, 4.0, 4.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120310', 131.3, 90, 63, 4, 1, 0, 14, 3.0, 3.3, 3.0, 3.0, 2.0, 3.0, 3.0, 2.3);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120311', 123.0, 81, 56, 3, 0, 0, 8, 2.0, 2.0, 3.0, 2.0, 2.0, 1.0, 2.0, 2.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120312', 116.4, 72, 50, 2, 0, 0, 21, 2.3, 3.0, 3.3, 4.0, 3.7, 3.0, 4.3, 4.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120313', 112.2, 64, 44, 3, 1, 0, 9, 3.0, 2.7, 2.0, 2.3, 2.0, 1.7, 2.0, 2.3);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120314', 110.0, 59, 41, 2, 0, 0, 6, 1.7, 1.3, 1.0, 1.3, 2.0, 2.3, 1.7, 1.0);
INSERT INTO t_solar_daily (day, f107, ssn_swpc, ssn_sidc, flare_c, flare_m, flare_x, ap_swpc, kp_1, kp_2, kp_3, kp_4, kp_5, kp_6, kp_7, kp_8) VALUES ('20120315', 103.6, 48, 33, 1, 0, 0, 5, 1.0, 1.3, 1.7, 1.3, 1.0, 1.0, 1.3, 1.7);

-- Monthly means 2010-2013 (sunspot series 'ri').
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201001', 'ri', 81.1, 13.1);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201002', 'ri', 84.6, 18.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201003', 'ri', 83.3, 15.4);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201004', 'ri', 75.9, 7.9);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201005', 'ri', 73.9, 8.8);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201006', 'ri', 75.3, 13.5);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201007', 'ri', 79.9, 16.1);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201008', 'ri', 79.2, 19.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201009', 'ri', 81.1, 25.2);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201010', 'ri', 81.6, 23.5);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201011', 'ri', 82.5, 21.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201012', 'ri', 84.3, 14.5);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201101', 'ri', 83.7, 19.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201102', 'ri', 94.5, 29.4);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201103', 'ri', 115.3, 56.2);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201104', 'ri', 112.6, 54.4);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201105', 'ri', 95.8, 41.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201106', 'ri', 95.8, 37.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201107', 'ri', 94.2, 43.9);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201108', 'ri', 101.7, 50.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201109', 'ri', 134.5, 78.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201110', 'ri', 137.2, 88.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201111', 'ri', 153.1, 96.7);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201112', 'ri', 141.2, 73.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201201', 'ri', 133.1, 58.3);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201202', 'ri', 106.7, 33.1);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201203', 'ri', 115.1, 64.2);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201204', 'ri', 113.1, 55.2);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201205', 'ri', 121.5, 69.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201206', 'ri', 120.5, 64.5);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201207', 'ri', 135.6, 66.5);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201208', 'ri', 115.7, 63.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201209', 'ri', 123.1, 61.4);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201210', 'ri', 123.3, 53.3);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201211', 'ri', 120.9, 61.8);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201212', 'ri', 108.4, 40.8);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201301', 'ri', 127.1, 62.9);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201302', 'ri', 104.4, 38.1);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201303', 'ri', 111.2, 57.9);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201304', 'ri', 125.0, 72.4);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201305', 'ri', 131.3, 78.7);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201306', 'ri', 110.2, 52.5);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201307', 'ri', 115.6, 57.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201308', 'ri', 114.7, 66.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201309', 'ri', 102.7, 37.0);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201310', 'ri', 132.3, 85.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201311', 'ri', 148.4, 77.6);
INSERT INTO t_solar_monthly (month, flag, f107, ssn) VALUES ('201312', 'ri', 147.7, 90.3);

-- Electron fluence, 1-20 March 2012: the enhancement after the 8-9 March storm.
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120301', 31012636);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120302', 26062020);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120303', 29047818);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120304', 44025598);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120305', 38043047);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120306', 22076559);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120307', 11001286);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120308', 6567359);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120309', 8081792);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120310', 43040660);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120311', 160042847);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120312', 570062010);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120313', 1400013999);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120314', 2300036183);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120315', 1800054350);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120316', 960027276);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120317', 720065355);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120318', 410038489);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120319', 190021611);
INSERT INTO t_goes_electron_1d (day, e2_fluence) VALUES ('20120320', 90053478);

-- Coronal hole index, 1 February - 15 March 2012, and the AIA 193 images of 5-12 March.
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120201', 188.8);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120202', 200.0);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120203', 207.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120204', 203.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120205', 204.8);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120206', 196.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120207', 196.7);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120208', 189.6);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120209', 169.7);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120210', 139.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120211', 107.3);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120212', 90.7);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120213', 77.2);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120214', 58.8);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120215', 46.0);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120216', 37.7);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120217', 45.8);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120218', 22.8);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120219', 38.1);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120220', 30.6);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120221', 54.0);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120222', 64.2);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120223', 86.2);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120224', 97.7);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120225', 131.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120226', 146.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120227', 178.6);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120228', 192.1);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120229', 195.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120301', 220.5);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120302', 222.3);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120303', 214.5);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120304', 209.1);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120305', 185.5);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120306', 168.4);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120307', 159.9);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120308', 131.5);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120309', 120.4);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120310', 85.6);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120311', 67.6);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120312', 63.8);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120313', 43.6);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120314', 46.7);
INSERT INTO t_pch_index_1d (day, pch) VALUES ('20120315', 21.0);
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203050000', '/sdo/aia193/20120305_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203051200', '/sdo/aia193/20120305_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203060000', '/sdo/aia193/20120306_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203061200', '/sdo/aia193/20120306_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203070000', '/sdo/aia193/20120307_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203071200', '/sdo/aia193/20120307_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203080000', '/sdo/aia193/20120308_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203081200', '/sdo/aia193/20120308_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203090000', '/sdo/aia193/20120309_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203091200', '/sdo/aia193/20120309_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203100000', '/sdo/aia193/20120310_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203101200', '/sdo/aia193/20120310_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203110000', '/sdo/aia193/20120311_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203111200', '/sdo/aia193/20120311_1200.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203120000', '/sdo/aia193/20120312_0000.png');
INSERT INTO t_sdo_aia193_image (day_hhmm, path) VALUES ('201203121200', '/sdo/aia193/20120312_1200.png');

COMMIT;

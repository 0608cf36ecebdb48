-- Schema of the project's Oracle database, loaded by stubs/db/start-db.sh into MariaDB running with
-- sql_mode=ORACLE (Oracle types and syntax). Each load drops and recreates the tables.

-- Oracle built-ins the code's SQL calls that MariaDB 10.11 lacks.
DELIMITER //
CREATE OR REPLACE FUNCTION to_number(s VARCHAR2) RETURN DOUBLE AS
BEGIN
  RETURN CAST(s AS DOUBLE);
END;
//
DELIMITER ;
CREATE OR REPLACE VIEW user_col_comments AS
  SELECT UPPER(table_name) table_name, UPPER(column_name) column_name, column_comment comments
  FROM information_schema.columns WHERE table_schema = DATABASE();

-- Chart configuration (007 VelteTix / PlotChart): data configuration, default styles, series.
DROP TABLE IF EXISTS zjy_chart;
CREATE TABLE zjy_chart (
  id      NUMBER(10) PRIMARY KEY,
  type    VARCHAR2(50),
  flag    VARCHAR2(50),
  name    VARCHAR2(100),
  content CLOB
);

-- Index name -> table, the app setting holding its connection string, and the app setting holding
-- its file server root (image tables).
DROP TABLE IF EXISTS t_table_index;
CREATE TABLE t_table_index (
  index_name VARCHAR2(100) PRIMARY KEY,
  table_name VARCHAR2(100),
  db_name    VARCHAR2(50),
  fileserver VARCHAR2(50)
);

-- Charts and media made in ChartConfigPage / MediaConfigWindow (005).
DROP TABLE IF EXISTS net_t_chart_style;
CREATE TABLE net_t_chart_style (
  chartid     NUMBER(10) PRIMARY KEY,
  stylexml    CLOB,
  fieldtype   VARCHAR2(100),
  chartname   VARCHAR2(200),
  mediatype   VARCHAR2(20),
  inner_index NUMBER(10),
  group_index NUMBER(10),
  iconsource  BLOB
);
DROP TABLE IF EXISTS net_t_chart_style_default;
CREATE TABLE net_t_chart_style_default (
  mediatype  VARCHAR2(20),
  fieldflag  VARCHAR2(50),
  defaultxml CLOB,
  PRIMARY KEY (mediatype, fieldflag)
);
DROP TABLE IF EXISTS net_t_chart_data_config;
CREATE TABLE net_t_chart_data_config (
  seriesid   NUMBER(10) PRIMARY KEY,
  chartid    NUMBER(10),
  seriesname VARCHAR2(100),
  dbname     VARCHAR2(50),
  sqlcontent VARCHAR2(4000),
  badflag    VARCHAR2(50),
  termdesc   VARCHAR2(200),
  timename   VARCHAR2(50),
  timerange  VARCHAR2(50),
  timeformat VARCHAR2(50),
  fileserver VARCHAR2(50),
  timemode   VARCHAR2(50),
  haswhere   VARCHAR2(10),
  areaname   VARCHAR2(50),
  gapflag    VARCHAR2(50)
);
DROP TABLE IF EXISTS net_t_timeformat;
CREATE TABLE net_t_timeformat (
  id      NUMBER(10) PRIMARY KEY,
  content VARCHAR2(50)
);
DROP TABLE IF EXISTS net_t_networkdrive_cofig;
CREATE TABLE net_t_networkdrive_cofig (
  name VARCHAR2(50)
);
DROP TABLE IF EXISTS net_t_module_info;
CREATE TABLE net_t_module_info (
  moduleid    VARCHAR2(20) PRIMARY KEY,
  modulecode  VARCHAR2(50),
  modulename  VARCHAR2(100),
  modulenote  VARCHAR2(200),
  moduleimage VARCHAR2(200),
  modulepage  VARCHAR2(200)
);
DROP TABLE IF EXISTS net_t_role_info;
CREATE TABLE net_t_role_info (
  roleid   NUMBER(10) PRIMARY KEY,
  rolename VARCHAR2(100),
  rolenote VARCHAR2(200),
  ordernum NUMBER(10)
);
DROP TABLE IF EXISTS net_t_page_xml;
CREATE TABLE net_t_page_xml (
  pagename VARCHAR2(100) PRIMARY KEY,
  pagexml  CLOB,
  xmlflag  VARCHAR2(20)
);

CREATE OR REPLACE SEQUENCE s_chart_style START WITH 1 INCREMENT BY 1;
CREATE OR REPLACE SEQUENCE s_chart_data_config START WITH 1 INCREMENT BY 1;

-- Data tables named by t_table_index. Times are text in the index's time format (yyyyMMddHHmm).
DROP TABLE IF EXISTS t_ace_swepam_1h;
CREATE TABLE t_ace_swepam_1h (
  tm          VARCHAR2(12) PRIMARY KEY COMMENT 'Time (UT, yyyyMMddHHmm)',
  speed       NUMBER(8,1) COMMENT 'Solar wind speed (km/s)',
  density     NUMBER(8,2) COMMENT 'Proton density (p/cc)',
  temperature NUMBER(10) COMMENT 'Ion temperature (K)'
);
DROP TABLE IF EXISTS t_goes_proton_1h;
CREATE TABLE t_goes_proton_1h (
  tm   VARCHAR2(12) PRIMARY KEY COMMENT 'Time (UT, yyyyMMddHHmm)',
  p10  NUMBER(12,3) COMMENT 'Proton flux >10 MeV (pfu)',
  p50  NUMBER(12,3) COMMENT 'Proton flux >50 MeV (pfu)',
  p100 NUMBER(12,3) COMMENT 'Proton flux >100 MeV (pfu)'
);
DROP TABLE IF EXISTS t_kp_3h;
CREATE TABLE t_kp_3h (
  tm VARCHAR2(12) PRIMARY KEY COMMENT 'Start of the 3-hour interval (UT, yyyyMMddHHmm)',
  kp NUMBER(3,1) COMMENT 'Planetary Kp index'
);

-- Events and images read by the SolarProtonEvents page.
DROP TABLE IF EXISTS t_swpc_spe_event_list;
CREATE TABLE t_swpc_spe_event_list (
  starttime_pro  VARCHAR2(12),
  maxtime_pro    VARCHAR2(12),
  maxtime_xray   VARCHAR2(12),
  xray           VARCHAR2(10),
  opt            VARCHAR2(10),
  location       VARCHAR2(20),
  region         VARCHAR2(10),
  proton         NUMBER(10),
  associated_cme VARCHAR2(100),
  PRIMARY KEY (starttime_pro, maxtime_pro)
);
DROP TABLE IF EXISTS t_soho_eit_304_image;
CREATE TABLE t_soho_eit_304_image (day_hhmm VARCHAR2(12), path VARCHAR2(400));
DROP TABLE IF EXISTS t_soho_doppler_mag_image;
CREATE TABLE t_soho_doppler_mag_image (day_hhmm VARCHAR2(12), path VARCHAR2(400));
DROP TABLE IF EXISTS t_sdo_hmi_mag_image;
CREATE TABLE t_sdo_hmi_mag_image (day_hhmmss VARCHAR2(14), path VARCHAR2(400), pixel NUMBER(6));
DROP TABLE IF EXISTS t_soho_lasco_c3_image;
CREATE TABLE t_soho_lasco_c3_image (day_hhmm VARCHAR2(12), path VARCHAR2(400));
DROP TABLE IF EXISTS t_maneu_sunchromo_image;
CREATE TABLE t_maneu_sunchromo_image (day_hhmmss VARCHAR2(14), path VARCHAR2(400));
DROP TABLE IF EXISTS t_maneu_sunphoto_image;
CREATE TABLE t_maneu_sunphoto_image (day_hhmmss VARCHAR2(14), path VARCHAR2(400));
DROP TABLE IF EXISTS t_maneu_suncor_image;
CREATE TABLE t_maneu_suncor_image (day_hhmmss VARCHAR2(14), path VARCHAR2(400));
